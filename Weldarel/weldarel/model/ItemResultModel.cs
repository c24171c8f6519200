namespace weldarel.model {
/// <summary>
/// One battle reward: equipment when type is TRANG_BI, else a consumable; itemId is from its table.
/// </summary>
public class ItemResultModel {
	public static int TRANG_BI = 1;

	public int type;
	public int itemId;
	public int count;
}
}
