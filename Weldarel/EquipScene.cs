/*
 * Builds the hero panel when the equip screen starts and advances the tutorial. onUpdateCard
 * redraws that panel for the current hero after an equip change, and it needs Start to have run,
 * since infor is set there.
 */
using UnityEngine;
using weldarel.model;
using melrano;

public class EquipScene : weldarel.ADownload
{
	HeroInfor infor;

	void Start ()
	{
		Object prefab = Resources.Load ("Prefabs/NGUI/HeroInfor/HeroInfor", typeof(Object));
		GameObject go = NGUITools.AddChild (GameObject.Find ("UI Root"), (GameObject)prefab);
		go.transform.localPosition = new Vector3 (0, 41.75f);
		
		infor = go.GetComponent<HeroInfor> ();
		infor.initData (UserModel.getInstance (), UserModel.getInstance ().currentHeroId);
		
		Destroy(GameObject.FindWithTag("Tutorial"));
		bool isVisible = TutorialMng.GetInstance().MoveToNextTutorial(1,"Tut11");
		if (isVisible) {
			Debug.Log("--------- Run next tut Equip 52");
		}
	}

	public void onUpdateCard ()
	{
		infor.initData (UserModel.getInstance (), UserModel.getInstance ().currentHeroId);
	}
}
