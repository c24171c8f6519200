/*
 * Switches the kingdom scene's one open panel by index. It loads one of eight prefabs under the
 * object named Camera and destroys the previous panel. parseRewardItem turns a flat reward list
 * into display lines, and as it reads each entry it adds the item, gem or equipment to UserModel
 * or sets silver or gold.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel.database;
using weldarel.model;

public class kd_scene : weldarel.ADownload
{
	public int PanelIndex
	{
		get{return panelIndex;}
		set
		{
			// Setting the current index again returns early, so the open panel is not rebuilt.
			if(panelIndex == value)
			{
				return;
			}
			panelIndex = value;
			Object prefabs = null;
			// An index outside 0-7 leaves prefabs null, and AddChild is still called with it.
			switch(value)
			{
				case 0:
				{
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/EventPanel", typeof(Object));
					break;
				}
				case 1:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/ec_panel", typeof(Object));
					break;
				case 2:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/lr_panel", typeof(Object));
					break;
				case 3:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/kd_panel", typeof(Object));
					break;
				case 4:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/gs_panel", typeof(Object));
					break;
				case 5:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/eg_panel", typeof(Object));
					break;	
				case 6:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/ChieuHonPanel", typeof(Object));
					break;			
				case 7:
					prefabs = Resources.Load("Prefabs/NGUI/KingdomScene/QuayTrangBi", typeof(Object));
					break;
			}
			
			// Only one panel exists at a time; the old one is destroyed before the new one is
			// added.
			if(currentPanel != null)
			{
				Destroy(currentPanel);
			}
			currentPanel = NGUITools.AddChild(GameObject.Find("Camera").gameObject, (GameObject)prefabs);
		}
	}
	
	private GameObject currentPanel;
	private int panelIndex = -1;
	
	/// <summary>
	/// Reads the entry at iIndex, applies it to UserModel and recurses from the next entry; the
	/// default start of 1 skips the first value. Example: [500, 1, 42, 3] reads type 1, item 42,
	/// amount 3. The index then becomes 4, which equals Count, so the result is that one line plus
	/// a newline.
	/// </summary>
	public static string parseRewardItem(List<long> iData, int iIndex = 1)
	{
		if(iIndex >= iData.Count)
		{
			return string.Empty;
		}
		string result = string.Empty;
		// Only type 3 uses itemId, but it is read for every entry.
		int itemId = (int)iData[iIndex + 1];
		// Entry sizes are: type 1 is three values, types 2 and 3 are four, types 4 and 5 and any
		// other type are three.
		switch(iData[iIndex])
		{
			case 1:
				{
					result += string.Format("Nhận được vật Phẩm : {0} - {1}", iData[iIndex + 1], iData[iIndex + 2]);
					UserModel.getInstance().addItemUse((int)iData[iIndex + 1], (int)iData[iIndex + 2]);
					iIndex += 3;
					break;	
				}
			case 2:
			{
					result += string.Format("Nhận được ngọc : {0} - {1} - {2}", iData[iIndex + 1], iData[iIndex + 2], iData[iIndex + 3]);
					// Type 2 looks up the gem by the value two after the type, not by itemId.
					GemModel gem = GGDataBase.getInstanse().gemData.getGem((int)iData[iIndex + 2]);
					UserModel.getInstance().addGem(gem);
					iIndex += 4;
					break;
				}
			case 3:
				{
					result += string.Format("Nhận được đồ : {0} - {1} - {2}", iData[iIndex + 1], iData[iIndex + 2], iData[iIndex + 3]);
					ItemModel item = GGDataBase.getInstanse().getItem(itemId);
					UserModel.getInstance().addItem(item);
					Debug.Log(itemId);
					Debug.Log(item.name);
					iIndex += 4;
					break;
				}
			case 4:
				{
					// Types 4 and 5 show the value two after the type but store the value right
					// after it.
					result += string.Format("Nhận được bạc : {0}", iData[iIndex + 2]);
					UserModel.getInstance().silver = iData[iIndex + 1];
					iIndex += 3;
					break;
				}
			case 5:
				{
					result += string.Format("Nhận được vàng : {0}", iData[iIndex + 2]);
					UserModel.getInstance().gold = iData[iIndex + 1];
					iIndex += 3;
					break;
				}
			default:
				iIndex += 3;
				break;
		}
		// An unknown type is skipped as three values, with an empty line.
		return result + "\n" + parseRewardItem(iData, iIndex);
	}
}
