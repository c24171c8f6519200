/*
 * Declares an empty model type that has no fields or members of its own.
 */
namespace weldarel.model {
public class GemMaxRateUpModel {
}
}
