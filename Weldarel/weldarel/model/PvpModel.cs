using melrano;

namespace weldarel.model {
/// <summary>
/// The PvP opponent found (or the one to take revenge on), from a CommonVector laid out as
/// aLong[level, troyphyAdd, silverAdd, troyphySub, heroId...] and aString[username, name, clanName].
/// </summary>
public class PvpModel {
	public static int PVP_REVENGER = 1;

	private static PvpModel instance;
	public int pvpType;
	public bool attacked;
	public string username;
	public string name;
	public string clanName;
	public int level;
	public int troyphyAdd;
	public int silverAdd;
	public int troyphySub;
	public int[] heroId = new int[0];

	public static PvpModel getInstance(){
		if(instance == null){
			instance = new PvpModel();
		}
		return instance;
	}

	public static void resetData(){
		instance = new PvpModel();
	}

	public void parse(CommonVector cv){
		level = (int)cv.aLong[0];
		troyphyAdd = (int)cv.aLong[1];
		silverAdd = (int)cv.aLong[2];
		troyphySub = (int)cv.aLong[3];
		heroId = new int[cv.aLong.Count - 4];
		for(int i = 0; i < heroId.Length; i++){
			heroId[i] = (int)cv.aLong[i + 4];
		}
		username = cv.aString[0];
		name = cv.aString[1];
		clanName = cv.aString.Count > 2 ? cv.aString[2] : string.Empty;
	}
}
}
