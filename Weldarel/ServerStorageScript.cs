/*
 * Builds the server picker: initData adds one ServerItem prefab per ServerModel under the grid and
 * fills its fields, and onClose destroys the picker.
 */
using System;
using System.Collections.Generic;
using weldarel.util;
using weldarel.model;

using UnityEngine;

public class MD5CryptoServiceProvider: MD5{
}

public class ServerStorageScript : MonoBehaviour {
	public UIGrid gridView;
	public void initData(List<ServerModel> data){
		for (int i = 0; i < data.Count; i++) {
			UnityEngine.Object res = Resources.Load("Prefabs/NGUI/LoginScene/ServerItem",typeof(UnityEngine.Object));
			GameObject go = NGUITools.AddChild(gridView.gameObject,(GameObject)res);
			ServerItemScript itemScript = go.GetComponent<ServerItemScript>();
			// This lets a clicked item destroy the whole picker.
			itemScript.parentObject = this.gameObject;
			itemScript.name = data[i].name;
			itemScript.ip = data[i].ip;
			// The playing check comes first, so a server flagged both playing and new shows only
			// the play marker.
			if(data[i].playing == true){
				itemScript.play.SetActive(true);
			}else if(data[i].newServer == true){
				itemScript.newSpr.SetActive(true);
			}
		}
	}
	public void onClose(){
		Destroy(gameObject);
	}
}
