using UnityEngine;
using weldarel.model;
using weldarel;

/// <summary>
/// Counts displayed battle points up toward their targets.
/// </summary>
public class BattlePoint : MonoBehaviour {
	
	public GUIText pointMe;
	public GUIText pointEnemy;
	public SpriteRenderer iconStatus;
	public Sprite spriteLose;
	private int currentPointMe = 0;
	private int currentPointEnemy = 0;
	private int tmpPointMe = 0;
	private int tmpPointEnemy = 0;
	public EndGame mGame;
	private int speed = 10;
	// As battle data (BattleModel.lstTeam1Point/lstTeam2Point) it holds a card slot and its points.
	public int slot;
	public int point;
	public BattlePoint ShallowCopy() { return (BattlePoint)MemberwiseClone(); }
	
	/// <summary>
	/// Points add to the target; Update animates the shown value toward it.
	/// </summary>
	public void updatePointMe(int point) {
		tmpPointMe += point;
	}
	
	public void updatePointEnemy(int point) {
		tmpPointEnemy += point;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(currentPointMe != tmpPointMe) {
			// Moves speed points per frame; e.g. 0 to 25 shows 10, 20, then 25. Only the final
			// step calls mGame.nextMe, so the next step waits for the count to finish.
			if(currentPointMe + speed < tmpPointMe) {
				currentPointMe += speed;
			} else {
				currentPointMe = tmpPointMe;
				mGame.nextMe();
			}
			pointMe.text = string.Empty + currentPointMe;
		}
		if(currentPointEnemy != tmpPointEnemy) {
			if(currentPointEnemy + speed < tmpPointEnemy) {
				currentPointEnemy += speed;
			} else {
				currentPointEnemy = tmpPointEnemy;
				mGame.nextEnemy();
			}
			pointEnemy.text = string.Empty + currentPointEnemy;
		}
	}
	
	public void Done() {
		// Clears the review flag before returning to the scene saved as backScene.
		BattleResultModel.getInstance().reView = false;
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(BattleModel.getInstance().backScene);
	}
	
}
