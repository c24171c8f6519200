namespace weldarel.model {
/// <summary>
/// What GemScene upgrades (the user's gem id and its hero slot) and where it goes back to.
/// </summary>
public class SceneUpGemModel {
	private static SceneUpGemModel instance;
	public int id;
	public int slotGem;
	public string backScene;

	public static SceneUpGemModel getInstance(){
		if(instance == null){
			instance = new SceneUpGemModel();
		}
		return instance;
	}
}
}
