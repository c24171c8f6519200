/*
 * Fills one battle-log row: the raider and the silver taken, or a failure line when silver is zero
 * or less, plus the formatted time.
 */
using UnityEngine;
using weldarel.util;
using melrano;

public class kd_ptItem : MonoBehaviour 
{
	public UILabel info;
	public UILabel msg;
	public UILabel time;
	
	public void onUpdateData(DefenseLog iLog)
	{
		if(iLog.silver > 0)
		{
			info.text = string.Format("[eeba0c]{0} [ffffff]cướp [eeba0c]{1} [ffffff]bạc ", iLog.screenname, iLog.silver
				);
		}else
		{
			info.text = string.Format("[eeba0c]{0} [ffffff]cướp thất bại", iLog.screenname);
		}
		
		time.text = Util.getTimeDisplay(iLog.time);
	}
}
