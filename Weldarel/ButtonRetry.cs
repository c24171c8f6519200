using UnityEngine;
using weldarel.model;

public class ButtonRetry : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        // Retry only shows when the battle is a replay (reView is true).
        if(BattleResultModel.getInstance().reView==false)
            this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
    
	}

    void OnMouseDown()
    {
        // reView is cleared before leaving so the next battle does not open as a replay.
        BattleResultModel.getInstance().reView = false;
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(BattleModel.getInstance().backScene);
    }
}
