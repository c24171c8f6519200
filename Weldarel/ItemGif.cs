using UnityEngine;

/// <summary>
/// Holds the widgets for one reward entry; the code here has no logic.
/// </summary>
public class ItemGif : MonoBehaviour {

	public UI2DSprite icon;
	public UILabel name;
	public UILabel count;
	public UISprite border;
	public UILabel level;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
