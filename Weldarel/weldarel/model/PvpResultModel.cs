namespace weldarel.model {
/// <summary>
/// Rewards of the last PvP fight; isShow asks PvpScene to open the result popup.
/// </summary>
public class PvpResultModel {
	private static PvpResultModel instance;
	public bool isShow;
	public int silver;
	public int cup;
	public int sao;
	public int exp;

	public static PvpResultModel getInstance(){
		if(instance == null){
			instance = new PvpResultModel();
		}
		return instance;
	}
}
}
