/*
 * Passes a chosen index on to the first ec_panel found in the scene, and closes by destroying its
 * own GameObject.
 */
using System;
using UnityEngine;

public class ec_gamblePanel : MonoBehaviour
{
	public void onItemClick(int iIndex)
	{
		UnityEngine.Object.FindObjectOfType<ec_panel>().onSendFoodReceive(iIndex);
	}

	public void onCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
