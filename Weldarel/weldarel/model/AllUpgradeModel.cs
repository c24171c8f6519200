/*
 * Holds eight upgrade tables, one per stat. Every list is created empty along with the object, so
 * a new model has empty lists rather than null ones until they are filled.
 */
using System.Collections.Generic;

namespace weldarel.model {
/// <summary>
/// Item upgrade silver tables, one list per stat type, indexed by level - 1.
/// </summary>
public class AllUpgradeModel {
	/// <summary>
	/// Level 3's entry is listAtk[2], and the same offset holds for the other seven lists.
	/// </summary>
	public List<ItemUpgradeModel> listAtk = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listDef = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listHp = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listCrit = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listFlee = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listAccurate = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listBlock = new List<ItemUpgradeModel>();
	public List<ItemUpgradeModel> listAnger = new List<ItemUpgradeModel>();
}
}
