/*
 * Clicking sets kd_panel's TabIndex to this item's id.
 */
using UnityEngine;

public class kd_mainTabItem : MonoBehaviour
{

    public int id;

    public void onClick()
    {
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().TabIndex = id;
    }
}
