/*
 * Records one PvP log entry: opponent, time, silver, cup and sao figures, heroes used, and win and
 * revenge flags. Static codes name the log type and the attack or defense side.
 */
namespace weldarel.model {
public class PvpLogModel {
	public static int TYPE_NORMAL = 0;
	public static int TYPE_LOIDAI = 1;
	
	public static int DEF = 1;
	public static int ATK = 0;
	
	public int id;
	public int logType;
	public string name;
	public long time;
	public int silver;
	public int cup;
	public int sao;
	public int[] herosId;
	public bool isRevenger;
	public bool isWin;
	public bool replay;
	public string clan = string.Empty;
	public int event_type;
	
}
}
