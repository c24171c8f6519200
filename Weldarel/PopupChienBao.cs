/*
 * Shows one activity log entry as a battle report popup. initData writes the trophy and silver
 * counts and builds a message around the opponent name, chosen by event type (TYPE_NORMAL or
 * TYPE_LOIDAI) and by the win flag. On a loss it also swaps in the lose title image. Both close
 * and view clear the user model's logChienBao first, then close destroys the popup and view loads
 * InboxScene.
 */
using UnityEngine;
using melrano;
using weldarel;
using weldarel.util;
using weldarel.model;

public class PopupChienBao : ADownload
{
	
	
	public UI2DSprite title;
	public UILabel labelCup;
	public UILabel labelSilver;
	public UILabel labelName;
	public UILabel labelLevel;
	
	
	public PopupChienBao ()
	{
	
	}
	
	public void initData (ActivityLog log)
	{
		int isWin = 1;
		if (!log.isWin)
			isWin = 0;
		int trophy = log.trophy;
		int silver = log.silver;
		string oppName = log.oppName;
		labelCup.text = "" + trophy;
		labelSilver.text = "" + silver;
		// Stays empty when aevent matches neither type, so the name label is cleared.
		string strName = string.Empty;
				if(log.aevent == PvpLogModel.TYPE_NORMAL){
			if(isWin!=1){
				strName = oppName+" vừa đánh bại bạn trong thách đấu và cướp đi rất nhiều bạc";
			}else{
				strName = oppName+" vừa bị bạn đánh bại trong thách đấu.";
			}
		}else if(log.aevent == PvpLogModel.TYPE_LOIDAI){
			if(isWin!=1){
				strName = oppName+"  vừa đánh bại bạn trong lôi đài và cướp đi rất nhiều cúp.";
			}else{
				strName = oppName+"  vừa khiêu chiến bạn trong lôi đài nhưng thất bại.";
			}
		}
		
		if (isWin != 1) {
			this.title.sprite2D = Util.createSprite ("Image/battle/battle_lose");
			this.title.GetComponent<UIWidget>().MakePixelPerfect();
		}
		
		labelName.text = strName;
	}
	
	public void close ()
	{
		UserModel.getInstance ().logChienBao = null;
		Destroy (gameObject);
	}
	
	public void view ()
	{
		UserModel.getInstance ().logChienBao = null;
		LoadScene ("InboxScene");
	}
	void Start ()
	{
	
	}
	void Update ()
	{
	
	}
}
