/*
 * SMS top-up popup: sendSms passes the first cached SMS rate's syntax and number to Util.sendSms,
 * or shows a toast when none is cached.
 */
using UnityEngine;
using weldarel.database;
using weldarel.util;

public class PopupSms : weldarel.ADownload
{
		public UILabel labelSyntax;
		public UILabel labelNumber;

		public void sendSms ()
		{
		if (GGDataBase.getInstanse ().listSmsCharge.Count > 0) {
			// Index 0 is the same entry whose text ShopScene.smsPopup puts in the labels.
			string syntax = GGDataBase.getInstanse ().listSmsCharge [0].syntax;
			string number = GGDataBase.getInstanse ().listSmsCharge [0].number;
			Util.sendSms (syntax, number, this);
		} else {
			ToastMsg ("Nạp tiền bằng tin nhắn đang bảo trì.");
		}	
		}

		// Use this for initialization
		void Start ()
		{
	
		}

		// Update is called once per frame
		void Update ()
		{
	
		}
}
