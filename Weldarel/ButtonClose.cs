using UnityEngine;
using weldarel.model;

public class ButtonClose : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    
	}

    void OnMouseDown()
    {
        // Assets are freed before leaving for the scene stored in backScene.
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(BattleModel.getInstance().backScene);
    }
}
