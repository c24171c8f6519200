namespace weldarel.model {
/// <summary>
/// Common base of the player's own models; needUpdate marks data to fetch again from the server.
/// </summary>
public abstract class AModel {
	public bool needUpdate;
}
}
