/*
 * Animates two score counters toward their targets by 10 per frame. When a counter reaches its
 * target, it calls EndGame's nextMe or nextEnemy. As battle data, the same class also serves as a
 * copyable record of a slot and its points.
 */
using UnityEngine;
using weldarel.model;
using weldarel;

public class BattlePoint : MonoBehaviour {
	
	public GUIText pointMe;
	public GUIText pointEnemy;
	public SpriteRenderer iconStatus;
	public Sprite spriteLose;
	private int currentPointMe = 0;
	private int currentPointEnemy = 0;
	private int targetPointMe = 0;
	private int targetPointEnemy = 0;
	public EndGame mGame;
	private int speed = 10;
	// As battle data (BattleModel.lstTeam1Point/lstTeam2Point) it holds a card slot and its points.
	public int slot;
	public int point;
	public BattlePoint ShallowCopy() { return (BattlePoint)MemberwiseClone(); }
	
	public void updatePointMe(int point) {
		// Calls accumulate, so several updates made before the counter catches up animate to their
		// sum.
		targetPointMe += point;
	}
	
	public void updatePointEnemy(int point) {
		targetPointEnemy += point;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(currentPointMe != targetPointMe) {
			// Example: with current 95 and target 100, 105 is not below 100, so the counter snaps
			// to 100 and calls nextMe once.
			if(currentPointMe + speed < targetPointMe) {
				currentPointMe += speed;
			} else {
				currentPointMe = targetPointMe;
				mGame.nextMe();
			}
			pointMe.text = string.Empty + currentPointMe;
		}
		if(currentPointEnemy != targetPointEnemy) {
			if(currentPointEnemy + speed < targetPointEnemy) {
				currentPointEnemy += speed;
			} else {
				currentPointEnemy = targetPointEnemy;
				mGame.nextEnemy();
			}
			pointEnemy.text = string.Empty + currentPointEnemy;
		}
	}
	
	public void Done() {
		BattleResultModel.getInstance().reView = false;
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(BattleModel.getInstance().backScene);
	}
	
}
