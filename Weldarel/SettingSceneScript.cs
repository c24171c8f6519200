/*
 * Settings scene with tabs: setting CurrentTabIndex replaces the panel under parentPanel with that
 * tab's prefab and highlights the tab. Tab 0 loads the settings element and sets its music and
 * sound sprites from UserModel; tab 1 loads the gift code element.
 */
using UnityEngine;

public class SettingSceneScript : weldarel.ADownload
{
	public UISprite[] tabList;

	public GameObject parentPanel;

	public GameObject currentPanel;

	private int currentTabIndex = -1;

	public int CurrentTabIndex {
		get{
			return currentTabIndex;
		}
		set{
			if(currentTabIndex != value){

				currentTabIndex = value;
			}
			// reloadContent runs even for an unchanged index, so picking the open tab rebuilds its
			// panel.
			reloadContent();
		}
	}

	
	void Start(){

		CurrentTabIndex = 0;

	
	}

	public void reloadContent(){

		
		for(int i = 0; i<tabList.Length; i++){

			// Every tab is set to the plain sprite, and only the current one gets "btn_tab".
			tabList[i].spriteName = "btn_tabunhver";


			Object.Destroy(currentPanel);

			Object res = null;

			switch(currentTabIndex){

			case 0:

				res = Resources.Load("Prefabs/NGUI/SettingScene/Setting_Element", typeof(Object));

				currentPanel = NGUITools.AddChild(parentPanel, res as GameObject);

				if(weldarel.model.UserModel.getInstance().isMusicOn){
					currentPanel.GetComponent<SettingElementScript>().music.spriteName = "on";
				} else {

					currentPanel.GetComponent<SettingElementScript>().music.spriteName = "Off";
				}

				if(weldarel.model.UserModel.getInstance().isSoundOn){

					currentPanel.GetComponent<SettingElementScript>().sound.spriteName = "on";
				} else {

					currentPanel.GetComponent<SettingElementScript>().sound.spriteName = "Off";
				}

				break;

			case 1:
				
				res = Resources.Load("Prefabs/NGUI/SettingScene/GiftCode_Element", typeof(Object));
				
				currentPanel = NGUITools.AddChild(parentPanel, res as GameObject);
				
				break;

		

		
			}



			if(i == CurrentTabIndex){


				tabList[i].spriteName = "btn_tab";

			}



		}



	}
}
