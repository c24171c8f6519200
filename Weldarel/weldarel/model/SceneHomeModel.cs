namespace weldarel.model {
/// <summary>
/// The home slot the hero picker fills: its number and its battle slot.
/// </summary>
public class SceneHomeModel {
	private static SceneHomeModel instance;
	public int number;
	public int slot;

	public static SceneHomeModel getInstance(){
		if(instance == null){
			instance = new SceneHomeModel();
		}
		return instance;
	}
}
}
