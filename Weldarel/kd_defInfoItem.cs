/*
 * Sends its index as a defend request to the kd_panel found by object name when clicked.
 */
using UnityEngine;

public class kd_defInfoItem : MonoBehaviour
{

    public int index;

    public void onSendDefendClick()
    {
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().onSendDefendRequest(index);
    }
}
