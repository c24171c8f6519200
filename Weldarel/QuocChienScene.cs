/*
 * Hosts the kingdom-war scene: Start writes each kingdom's rank into the labels, then changeType
 * swaps the single live panel between the member list and the battle prefab. currentType is
 * static, so the panel shown last comes back when the scene loads again.
 */
using System;
using weldarel.model;
using UnityEngine;
using Object = UnityEngine.Object;


public class QuocChienScene : UnityEngine.MonoBehaviour {

    public UILabel[] rankKingDom;

    private GameObject currentPanel;
    public static int currentType;

    public static int TYPE_LIST = 0;
    public static int TYPE_BATTLE = 1;

    void Start()
    {
        for (int i = 0; i < UserModel.getInstance().miniQuocChien.kingdom.rank.Count; i++)
        {
            rankKingDom[i].text = string.Empty + UserModel.getInstance().miniQuocChien.kingdom.rank[i];
        }
        changeType(currentType);
    }

	public void changeType(int type) {
        currentType = type;
        // Only one panel exists at a time, and any type other than TYPE_LIST loads the battle
        // panel.
        Destroy(currentPanel);
	    if(currentType == TYPE_LIST) {
            Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/PanelListMember", typeof(Object));
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)obj);
        }
        else{
            Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/PanelBattle", typeof(Object));
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)obj);
        }
	}

	void Update () {
	
	}
}
