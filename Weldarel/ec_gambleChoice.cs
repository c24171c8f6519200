/*
 * Forwards a click to the first ec_gamblePanel found, passing this choice's index.
 */
using System;
using UnityEngine;

public class ec_gambleChoice : MonoBehaviour
{
	public int index;

	public void onChoiceClick()
	{
		UnityEngine.Object.FindObjectOfType<ec_gamblePanel>().onItemClick(this.index);
	}
}
