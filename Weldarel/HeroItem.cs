using weldarel.model;
using weldarel.util;

public class HeroItem : UnityEngine.MonoBehaviour {

    public int id;
    public HeroInfor mPop;

    /// <summary>
    /// Does nothing if no HeroInfor popup is attached.
    /// </summary>
    public void selectHero() {
        if (mPop != null)
        {
            mPop.setHeroData(this.id);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
