/*
 * Static helpers for the UI: unlock-level settings, sprite loading, rank and stat labels, time
 * text and popup creation. The skill, kungfu, item, hero card and head loaders ask LocalAssetMng
 * for a sprite by name and fall back to Resources.Load in a fixed folder, so a miss in both
 * returns null. The three rank helpers share one set of thresholds over ranks 1-1000, so changing
 * a range means changing all of them. Popup helpers add a prefab under a given parent with
 * NGUITools.AddChild and return its component.
 */
using System;
using System.Runtime.InteropServices;
using weldarel.util;
using System.Linq;
using weldarel.model;
using melrano;
using UnityEngine;

namespace weldarel.util{
	public static class Util {

		public static int UNLOCK_PVP_LV = 5;
		public static int UNLOCK_CLAN_LV = 20;
		public static int UNLOCK_3_HERO = 5;
		public static int UNLOCK_4_HERO = 10;
		public static int UNLOCK_5_HERO = 15;
		public static int UNLOCK_MODE_CLEAR_MAP = 5;
		public static int UNLOCK_6_ITEM = 10;
		public static int UNLOCK_2_GEM = 5;
		public static int UNLOCK_4_GEM = 10;
		public static int UNLOCK_6_GEM = 15;

	    /// <summary>
	    /// These start at 0 and nothing in this class assigns them, so readers see 0 until other
	    /// code sets them.
	    /// </summary>
	    public static int MAX_LEVEL_USER = 0;
	    public static int MAX_LEVEL_ITEM = 0;
	    public static int MAX_LEVEL_GEM = 0;

		public static int[] LEVEL_UNLOCK_KUNGFU = {
			10,20,30,50,70,90
		};

		public static int[] LEVEL_UNLOCK_ITEM = {
			0,0,0,0,10,10
		};

		[DllImport ("libUnityLib",EntryPoint="_SendSms")]
		private static extern void _SendSms(string content,string phone);
		
		/// <summary>
		/// Opens the platform SMS composer with the number and the escaped body in an "sms:" URL. If opening it
		/// throws, the handler shows a toast instead of letting the exception escape.
		/// </summary>
		public static void sendSms(string syntax, string number, ADownload handler) {
			Debug.Log("sms " + number + " syntax = " + syntax);
			try {
				Application.OpenURL("sms:" + number + "?body=" + Uri.EscapeDataString(syntax));
			} catch (System.Exception) {
				handler.ToastMsg("Thiết bị này không thể gửi tin nhắn");
			}
		}

		/// <summary>
		/// Exact, case-sensitive match on three scene names; any other name, empty included,
		/// returns false, and a null name throws on Equals.
		/// </summary>
		public static bool ignoreBackScene(string sceneName){
			if(sceneName.Equals("BasicHeroSelect") || sceneName.Equals("BattleScene") || sceneName.Equals("StoryScene")){
				return true;
			}
			return false;
		}
		
		//Get child of a node throw with ( T type )
		//Example : UIImageButton inputType;
		//GetChildItem( root.transform ,  out inputType  , "NewChildName" );
		public static void getChildItem<T>(Transform root , out T inputType  , string name) where T : Component{		
			// GetComponentsInChildren also checks root itself and skips inactive objects; Find
			// returns the first component whose GameObject name matches, or null when none does.
			inputType = root.GetComponentsInChildren<T>().ToList().Find( item => item.name == name);  
		}

		public static void CloseMsg(string msg)
		{
			UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/Popup_Close" , typeof(UnityEngine.Object));
			GameObject newchild = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab); 
			UILabel lbl = newchild.GetComponentInChildren<UILabel>();
			lbl.text = msg;
			// A label wider than 500 switches to height resizing with its width fixed at 500, so
			// long text wraps onto more lines instead of widening the popup.
			if(lbl.width > 500)
			{
				lbl.overflowMethod = UILabel.Overflow.ResizeHeight;
				lbl.width = 500;
			}
		}
		
		/**
		 * @brief Tạo Sprite từ một file trong thư mục sripte
		 * 
		 * @param path Đường dẫn resource
		 * 
		 */
		public static Sprite createSprite(string path)
		{
			// Resources.Load returns null when nothing exists at the path, and the sprite helpers
			// below pass that null on.
			return Resources.Load<Sprite>(path);
		}

		public static Sprite createSpriteSkill(String name)
		{
			string res = name;
			Sprite iSprite = LocalAssetMng.Instance.GetSprite(res);

			if(iSprite == null)
			{
				Debug.Log("----- Not found item in pack res");
				iSprite = createSprite("Image/1ResPack/Skill_Icon/" + name);
			}

			return iSprite;
		}

		public static Sprite createSpriteKungfu(int id)
		{
			string res = "kf_" + id;
			Sprite iSprite = LocalAssetMng.Instance.GetSprite(res);
			if(iSprite == null)
			{
				Debug.Log("----- Not found item in pack res");
				iSprite = createSprite("Image/1ResPack/KungFu/" + res);
			}

			return iSprite;
		}

		/// <summary>
		/// Joins tier and step with a space, e.g. rank 25 gives the second tier name and "2", since
		/// ceil((25 - 10) / 10) = 2; for ranks 1-10 or outside 1-1000 the step is empty, leaving a
		/// trailing space.
		/// </summary>
		public static string getFullRankName(int rank)
		{
			return getRankName(rank) + " " + getRankNumber(rank);
		}

		public static string getRankName(int rank)
		{
			// Tiers cover ranks 1-10, 11-70, 71-170, 171-370, 371-620 and 621-1000; below 1 gives
			// "---" and above 1000 gives an empty string.
			if(rank < 1)
			{
				return "---";
			}
			else if(rank < 11)
			{
				return "Huyền thoại";
			}
			else if(rank < 71)
			{
				return "Anh hùng";
			}
			else if(rank < 171)
			{
				return "Kim cương";
			}
			else if(rank < 371)
			{
				return "Hạng vàng";
			}
			else if(rank < 621)
			{
				return "Hạng bạc";
			}
			else if(rank < 1001)
			{
				return "Hạng đồng";
			}
			return string.Empty;
		}

		/// <summary>
		/// Each tier is cut into steps of 10, 20, 40, 50 and 76 ranks, rounded up, e.g. rank 200
		/// gives ceil(30 / 40) = 1 and rank 1000 gives ceil(380 / 76) = 5; ranks 1-10 have no step.
		/// </summary>
		public static string getRankNumber(int rank)
		{
			if(rank < 1)
			{
				return string.Empty;
			}
			else if(rank < 11)
			{
				return string.Empty;
			}
			else if(rank < 71)
			{
				return string.Empty + Mathf.Ceil((float)(rank - 10) / 10);
			}
			else if(rank < 171)
			{
				return string.Empty + Mathf.Ceil((float)(rank - 70) / 20);
			}
			else if(rank < 371)
			{
				return string.Empty + Mathf.Ceil((float)(rank - 170) / 40);
			}
			else if(rank < 621)
			{
				return string.Empty + Mathf.Ceil((float)(rank - 370) / 50);
			}
			else if(rank < 1001)
			{
				return string.Empty + Mathf.Ceil((float)(rank - 620) / 76);
			}
			return string.Empty;
		}

		/// <summary>
		/// Icon names count down from "6" for ranks 1-10 to "1" for 621-1000, with "0" below 1 and
		/// empty above 1000, following the getRankName tiers.
		/// </summary>
		public static string getRankIcon(int rank)
		{
			if(rank < 1)
			{
				return "0";
			}
			else if(rank < 11)
			{
				return "6";
			}
			else if(rank < 71)
			{
				return "5";
			}
			else if(rank < 171)
			{
				return "4";
			}
			else if(rank < 371)
			{
				return "3";
			}
			else if(rank < 621)
			{
				return "2";
			}
			else if(rank < 1001)
			{
				return "1";
			}
			return string.Empty;
		}

		public static string getClassNameHero(int classId)
		{
			// Ids 1 to 4 have their own names; any other id, including 0 and negatives, falls
			// through to the last name.
			if(classId == 1)
			{
				return "Sát thủ ";
			}
			else if(classId == 2)
			{
				return "Đấu sĩ";
			}
			else if(classId == 3)
			{
				return "Đỡ đòn";
			}
			else if(classId == 4)
			{
				return "Xạ thủ";
			}

			return "Pháp sư";
		}

		public static Sprite createSpriteGem(int id)
		{
			// Gem and item-use icons load straight from Resources and skip the asset pack.
			return createSprite("Image/Gem/" + "gem_" + id);
		}

		public static Sprite createSpriteItemUse(int id)
		{
			return createSprite("Image/ItemUse/" + "item_" + id);
		}
		
		public static Sprite createSpriteItem(int id)
		{
			string res = "item_" + id;
			Sprite iSprite = LocalAssetMng.Instance.GetSprite(res);
			if(iSprite == null)
			{
				iSprite = createSprite("Image/1ResPack/Items/" + res);
			}

			return iSprite;
		}

		public static Sprite createSpriteHeroCard(int id)
		{
			string res = "hero_" + id;
			Sprite iSprite = LocalAssetMng.Instance.GetSprite(res);
			if(iSprite == null)
			{
				iSprite = createSprite("Image/1ResPack/heros_card/" + res);
			}

			return iSprite;
		}

		public static Sprite createSpriteHeroHead(int id)
		{
			string res = string.Empty;
			// Id 0 looks up the sprite named none, both in the pack and in the head folder.
			if(id == 0)
			{
				res = "none";
			}
			else
			{
				res = "head_" + id;
			}
			Sprite iSprite = LocalAssetMng.Instance.GetSprite(res);
			if(iSprite == null)
			{
				iSprite = createSprite("Image/1ResPack/head/" + res);
			}
			return iSprite;
		}

		public static Sprite createSpriteIconStart(int type)
		{
			// Unlike getSpriteNameIconStart, this has no PHONGBAO case, so that type and any
			// unmatched type load the cong icon.
			string url = "Image/Common/" + "icon_";
			if(type == ItemModel.ATTACK)
			{
				url += "cong";
			}else if(type == ItemModel.DEF)
			{
				url += "thu";
			}else if(type == ItemModel.HP)
			{
				url += "mau";
			}else if(type == ItemModel.CHINHXAC)
			{
				url += "chinhxac";
			}else if(type == ItemModel.BAOKICH)
			{
				url += "chimang";
			}else if(type == ItemModel.NETRANH)
			{
				url += "ne";
			}else if(type == ItemModel.NO)
			{
				url += "phep";
			}else
			{
				url += "cong";
			}
			return createSprite(url);
		}

		/// <summary>
		/// Returns a sprite name for the caller to assign rather than a loaded Sprite; unmatched
		/// types give icon_cong.
		/// </summary>
		public static string getSpriteNameIconStart(int type)
		{
			if(type == ItemModel.ATTACK)
			{
				return "icon_cong";
			}else if(type == ItemModel.DEF)
			{
				return "icon_thu";
			}else if(type == ItemModel.HP)
			{
				return "icon_mau";
			}else if(type == ItemModel.CHINHXAC)
			{
				return "icon_chinhxac";
			}else if(type == ItemModel.BAOKICH)
			{
				return "icon_chimang";
			}else if(type == ItemModel.NETRANH)
			{
				return "icon_ne";
			}else if(type == ItemModel.NO)
			{
				return "icon_phep";
			}else if(type == ItemModel.PHONGBAO)
			{
				return "icon_phongbao";
			}
			return "icon_cong";
		}

		public static string getNameStart(int type)
		{
			if(type == ItemModel.ATTACK)
			{
				return "công";
			}else if(type == ItemModel.DEF)
			{
				return "thủ";
			}else if(type == ItemModel.HP)
			{
				return "máu";
			}else if(type == ItemModel.CHINHXAC)
			{
				return "chính xác";
			}else if(type == ItemModel.BAOKICH)
			{
				return "chí mạng";
			}else if(type == ItemModel.NETRANH)
			{
				return "né tránh";
			}else if(type == ItemModel.NO)
			{
				return "phép";
			}else if(type == ItemModel.PHONGBAO)
			{
				return "phòng bạo";
			}
			return "---";
	    }

		public static int calculatingTimePass(DateTime  iDate){
			// Uses local DateTime.Now, so iDate is expected in local time; a future iDate gives a
			// negative count, and the cast drops fractions of a second.
			long elapsedTicks = DateTime.Now.Ticks - iDate.Ticks ;
			
			int elapsedSeconds = (int)TimeSpan.FromTicks(elapsedTicks).TotalSeconds;
			
			return elapsedSeconds;
		}

		/// <summary>
		/// Splits the seconds into hours, minutes and seconds with no 24-hour wrap, e.g. 3725 gives
		/// "01:02:05" for hh/mm/ss, "01:02" for hh/mm, and "62:05" for mm/ss, which folds hours
		/// into unpadded minutes. Any other format returns empty.
		/// </summary>
		public static string calculatingTimeDisplay(int remainSeconds, string format){
			int hours = remainSeconds / 60 / 60;
			int minutes = (remainSeconds - hours * 60 * 60 ) / 60;
			int seconds = remainSeconds - (hours * 60 * 60 + minutes * 60 );
			
			string hoursText = hours < 10 ?  "0" + hours : string.Empty + hours ;
			string minutesText = minutes < 10 ?  "0" + minutes : string.Empty + minutes ;
			string secondsText = seconds < 10 ?  "0" + seconds : string.Empty + seconds ;

			if(format == "hh/mm/ss"){
				return hoursText+ ":" + minutesText + ":" + secondsText;
			}else if(format == "hh/mm"){
				return hoursText+ ":" + minutesText ;
			}else if(format == "mm/ss"){
				minutes = minutes + (hours * 60)	;
				if(seconds < 10){
					return minutes + ":0" + seconds;
				}else{
					return minutes + ":" + seconds;
				}
			}
		
			return string.Empty;
		}

	public static string getTimeDisplay(long remainSeconds){
			// The argument is read as milliseconds since the Unix epoch: the epoch tick count
			// divided by 10000 is in milliseconds, and the sum times 10000 is back in ticks.
			// ToLocalTime treats this unspecified-kind value as UTC.
			long offset = new DateTime(1970, 1, 1, 0, 0, 0, 0).Ticks/10000;
			DateTime now = new DateTime((remainSeconds + offset) * 10000).ToLocalTime();
			// The parameter is reused to hold the age in ticks; a timestamp in the future makes it
			// negative, and that falls through to the last return.
			remainSeconds = DateTime.Now.Ticks - now.Ticks ;
			
			int totalseconds = (int)TimeSpan.FromTicks(remainSeconds).TotalSeconds;
			
			int hours = totalseconds / 60 / 60;
			int minutes = (totalseconds - hours * 60 * 60 ) / 60;
			int seconds = totalseconds - (hours * 60 * 60 + minutes * 60 );
			// Ages of 48 h or more show whole days, 24-47 h show "yesterday", 1-23 h show hours
			// and minutes. An age under one minute shows "just now".
			if(hours >= 48){
				int days = hours / 24;
				return  days + " ngày trước";
			}else if(hours >= 24){
				return  "Hôm qua";
			}else if(hours < 24 && hours >=1){
				return hours + " giờ "+ minutes+ "\' trước";
			}else if(hours == 0 && minutes >= 1){
				return minutes + " phút trước";
			}
			return "Vừa xong";
		}

		public static string convertDateTime (long iRT){

			// Same milliseconds-to-local conversion as getTimeDisplay; the fields are not
			// zero-padded, so 9:05:03 prints as 9:5:3.
			long offset = new DateTime(1970, 1, 1, 0, 0, 0, 0).Ticks/10000;
			DateTime now = new DateTime((iRT + offset) * 10000).ToLocalTime();

			return string.Format("{0}:{1}:{2}",now.Hour, now.Minute , now.Second);
		}

		public static Clan_PopupConfirm createConfirmPopup(GameObject iGo){

			UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/ClanScene/"+"PopupConfirm", typeof(UnityEngine.Object));
			
			// The popup becomes a child of iGo; the caller configures the returned
			// Clan_PopupConfirm.
			GameObject popup = NGUITools.AddChild(iGo, (GameObject)prefab); 
			
			Clan_PopupConfirm confirm = popup.GetComponent<Clan_PopupConfirm>();

			return confirm;
		}

		public static PopupInfoMsg createInfoPopup(GameObject iGo , string iData , int iHeight){
			
			UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/ShareUI/"+"PopupInfoMsg", typeof(UnityEngine.Object));
			
			GameObject popup = NGUITools.AddChild(iGo, (GameObject)prefab); 
			
			PopupInfoMsg confirm = popup.GetComponent<PopupInfoMsg>();

			// onUpdate takes the height first and the message text second.
			confirm.onUpdate( iHeight ,iData);

			return confirm;
		}
	}
}
