/*
 * Fills labels with a hero's attack, defence, health, anger, name and description taken from a
 * HeroModel, and destroys its own GameObject when closed.
 */
using UnityEngine;
using weldarel.model;

public class HeroInfoDisplayScript : MonoBehaviour
{
	public UILabel attack;
	public UILabel defend;
	public UILabel health;
	public UILabel magic;
	public UILabel name;
	public UILabel desc;
	public void onClose() {
		Destroy(this.gameObject);
	}
	
	public void initData(HeroModel heroModel) {
		attack.text = heroModel.atk.ToString();
		defend.text = heroModel.def.ToString();
		health.text = heroModel.health.ToString();
		// The magic label shows the model's anger value.
		magic.text = heroModel.anger.ToString();
		name.text = heroModel.heroName;
		desc.text = heroModel.desc;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
}
