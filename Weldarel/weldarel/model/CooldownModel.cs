namespace weldarel.model {
/// <summary>
/// Kept for the whole session; recreateModel starts it over on logout.
/// </summary>
public class CooldownModel {
	private static CooldownModel instance;
	public string lastLoadedScene = string.Empty;

	public static CooldownModel getInstane(){
		if(instance == null){
			instance = new CooldownModel();
		}
		return instance;
	}

	public static void recreateModel(){
		instance = new CooldownModel();
	}
}
}
