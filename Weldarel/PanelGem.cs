using UnityEngine;
using melrano;
using weldarel.model;
/// <summary>
/// Panel gem item-infor - check backgorund gem or biggggggggggg
/// </summary>
public class PanelGem : MonoBehaviour
{
	//Image and small text xD
	//5 object gem form class script item slot
	public GameObject[]listGem;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	public void updateData(HeroModel currentHero,UserModel mUser){
		// Fills one slot per worn gem, so listGem must hold at least as many entries as the hero's
		// gems.
		for(int i=0; i<currentHero.listGems.Count; i++){
            GemItem gem = listGem[i].GetComponent<GemItem>();
            gem.mUser = mUser;
            gem.id = currentHero.listGems[i].userId;
            gem.gemId=currentHero.listGems[i].gemId;
            gem.heroId = currentHero.heroId;
            gem.slotGem = i;
            gem.level = currentHero.listGems[i].level;
             gem.reloadData();
          
		}
	}
}
