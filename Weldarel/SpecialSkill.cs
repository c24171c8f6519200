/*
 * Skill banner: initHero puts the hero's skill text, split on spaces and uppercased, into the text
 * fields and sets the card image. For enemies it plays cover_enemy and mirrors the banner,
 * flipping each text's x scale back so it still reads normally; end destroys the banner.
 */
using UnityEngine;

public class SpecialSkill : MonoBehaviour {
	public SpriteRenderer iconHero;
	public SpriteRenderer cover;
	public GUIText[] textSkill;
	public Animator ani;
	public void end () {
		Destroy (gameObject);
	}
	
	public void initHero (int heroId ,bool isEnemy)
	{
		string skillInf = weldarel.database.GGDataBase.getInstanse().getHero(heroId).askill;
					
		string[] skillWords =  skillInf.Split(' ');

		for (int i = 0; i < textSkill.Length;i++) {
			// Extra words beyond the fields are dropped; with fewer words the later fields keep
			// their text.
			if (i >= skillWords.Length)break;
			textSkill[i].text = skillWords[i].ToUpper();	
		}
			
		
		
		iconHero.sprite = weldarel.util.Util.createSpriteHeroCard(heroId);
		
		if(isEnemy)
		{
			ani.Play("cover_enemy");
			// Mirrors horizontally; the two-value vector sets z scale to 0.
			transform.localScale = new Vector3(-1,1); 
		
			for (int i = 0; i < textSkill.Length;i++) {
				float scx = textSkill[i].gameObject.transform.localScale.x;
				float scy = textSkill[i].gameObject.transform.localScale.y;
				textSkill[i].gameObject.transform.localScale = new Vector3(-scx,scy);	
			}
		}		
	}
	void Start () {
	}

	void Update () {
	}
}
