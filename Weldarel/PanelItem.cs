using System.Linq;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.util;
//consists of item, kungfu
public class PanelItem : MonoBehaviour {
	//9 gameobject, - ojct item of 9 slot
	public GameObject[] listItem;
	public int type;//0 item , 1 kung fu
	public static int TYPE_ITEM=0;
	public static int TYPE_KUNGFU=1;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//call from heroinfor, update data and item
	public void updateData(HeroModel currentHero, UserModel mUser){
		// Unlock levels are set for every slot first, then only the slots with worn items or kung
		// fu get data.
		if(type==TYPE_ITEM){
		//max up to 9
		//set level unlock and data
		for(int i=0; i<listItem.Length; i++){//so item  the man hinh hien thi - 9
		    EquipSelect equipment = listItem[i].GetComponent<EquipSelect>();
		    equipment.levelUnlock = Util.LEVEL_UNLOCK_ITEM[i];
		}
		for(int i=0; i<currentHero.listItems.Count; i++){//So item do hero dang mang, max 3, hay luot het cac item
		    EquipSelect equipment = listItem[i].GetComponent<EquipSelect>();
		    equipment.mUser = mUser;
		    equipment.id = currentHero.listItems[i].id;
		    equipment.itemId=currentHero.listItems[i].itemId;
		    equipment.heroId = currentHero.heroId;
		    equipment.slotItem = i;
		    equipment.reloadData(currentHero.listItems[i]);
		}
		}else if(type==TYPE_KUNGFU){
		for(int i=0; i<listItem.Length; i++){
		    EquipSelect equipment = listItem[i].GetComponent<EquipSelect>();
		    equipment.levelUnlock = Util.LEVEL_UNLOCK_KUNGFU[i];
		}
		for(int i=0; i<currentHero.listKungfu.Count; i++){
		    EquipSelect equipment = listItem[i].GetComponent<EquipSelect>();
		    equipment.mUser = mUser;
		    equipment.id = currentHero.listKungfu[i].id;
		    equipment.itemId=currentHero.listKungfu[i].kungfu_id;
		    equipment.heroId = currentHero.heroId;
		    equipment.slotItem = i;
		    // Tells the slot it shows kung fu rather than an item.
		    equipment.currentType=PanelItem.TYPE_KUNGFU;// work grear
		    equipment.reloadData(currentHero.listKungfu[i]);
		}
		}
	}
}
