/*
 * Runs the optional callback, if one is set, and then destroys this component's GameObject.
 */
#region using

using weldarel;
using UnityEngine;

#endregion

public class GGAnimation : MonoBehaviour {
    public CallFunc mCallBack;

    private void finished() {
        if (mCallBack != null) {
            mCallBack.execute();
        }

        Destroy(gameObject);
    }
}
