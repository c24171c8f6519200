using UnityEngine;
using weldarel.model;
using weldarel.util;

/// <summary>
/// One slot of the equipment spin screen: the time left before the slot is free and its gold
/// price, both from UserModel.miniQuayDo at the slot's index.
/// </summary>
public class PanelQuayDo : MonoBehaviour {
	public int index;
	public UILabel labelTime;
	public UILabel labelGold;

	/// <summary>
	/// The time passed since the reply is taken off the slot's time; an elapsed time shows no text.
	/// </summary>
	public void initData()
	{
		MiniQuayDo mini = UserModel.getInstance().miniQuayDo;
		labelGold.text = string.Empty + mini.gold[index];
		mini.time[index] -= Util.calculatingTimePass(mini.timeNow[index]);
		mini.timeNow[index] = System.DateTime.Now;
		if (mini.time[index] > 0f)
			labelTime.text = Util.calculatingTimeDisplay((int)mini.time[index], "hh/mm/ss");
		else
			labelTime.text = string.Empty;
	}

	/// <summary>
	/// The slot's click spins it; the answer comes back to the screen's QuayTrangBi.
	/// </summary>
	void OnClick()
	{
		GGMethod.getInstance().kingItemReceive(index, NGUITools.FindInParents<QuayTrangBi>(gameObject));
	}
}
