namespace weldarel.model {
/// <summary>
/// What KungFuScene upgrades (the user's kung fu id and its hero slot) and where it goes back to.
/// </summary>
public class SceneUpKungFuModel {
	private static SceneUpKungFuModel instance;
	public int id;
	public int slotKungFu;
	public string backScene;

	public static SceneUpKungFuModel getInstance(){
		if(instance == null){
			instance = new SceneUpKungFuModel();
		}
		return instance;
	}
}
}
