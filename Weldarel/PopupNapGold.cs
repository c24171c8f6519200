using UnityEngine;

/// <summary>
/// Prompt shown when the player lacks gold.
/// </summary>
public class PopupNapGold : weldarel.ADownload {
	public UILabel title;
	public UILabel labelBtn;

	public void napGold()
	{
		// Inside the shop scene it jumps straight to the top-up tab; elsewhere it loads the shop
		// scene first.
		if (checkScene ("ShopScene")) {
			GameObject.Find ("Script").GetComponent<ShopScene> ().tabNapTienClicked ();
		} else {
			LoadScene("ShopScene");
		}
		Destroy (this.gameObject);
	}

	public void close()
	{
		Destroy (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
