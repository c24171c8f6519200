/*
 * Shows one selectable hero avatar. Start sets its label to the hero's name, looked up through
 * arrHero by id. Selecting it swaps the sprite between "h<id>" and "h<id>a". A click toggles
 * selection, and when it becomes selected it passes its id to BasicHeroSceneScript, which
 * deselects the other avatars.
 */
using UnityEngine;
using weldarel.database;

public class AvatarItemScript : MonoBehaviour {
	public int id;
	public UILabel heroname;
	/// <summary>
	/// Maps an avatar id to a hero id; for example, id 2 gives hero 41.
	/// </summary>
	public static int[] arrHero = {0, 13, 41, 12};
	private string normalState;
	private string hoverState;
	private string defaultState;
	public UISprite sprite;
	private bool isSelected = false;

	public bool IsSelected { 
		get {
			return this.isSelected;
		}
		set {
			isSelected = value;
			this.setState();
		}
	}
	// Use this for initialization
	void Start () {
		normalState = "h" + this.id;
		hoverState = "h" + this.id + "a";
		defaultState = normalState;
		heroname.text = GGDataBase.getInstanse().getHero(arrHero[id]).heroName;
		this.setState();
	}
	
	public void onClick() {
		this.isSelected = !this.isSelected;
		this.setState();
		if(isSelected) {
			GameObject.Find("Script").GetComponent<BasicHeroSceneScript>().updateData(this.id);
		}
	}
	
	public void setState() {
		if(isSelected) {
			defaultState = hoverState;
		} else {
			defaultState = normalState;
		}
		updateDisplayImage();
	}
	
	private void updateDisplayImage() {
		sprite.spriteName = defaultState;
	}
}
