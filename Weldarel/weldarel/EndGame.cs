/*
 * Plays the end-of-battle sequence: execute spawns the BattlePoint display at go and links it back
 * to this action. When the battle model reports isDoSuc, it shows each team's total points and the
 * lose icon where needed, and nextMe and nextEnemy then step through the teams' point lists one
 * entry per call. Otherwise end plays the result at once. The endGame flag stops further stepping
 * once end has run.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class EndGame : CardAction
	{
		public GameObject go;

		public GameObject[] listCardMe;

		public GameObject[] listCardEnemy;

		public bool endGame;

		/// <summary>
		/// Both cursors start at -1, so the first nextMe or nextEnemy call uses entry 0.
		/// </summary>
		private int currentMe = -1;

		private int currentEnemy = -1;

		private BattlePoint battlePoint;

		private Animator mAnimator;

		public EndGame(GameObject go, GameObject[] listCardMe, GameObject[] listCardEnemy)
		{
			this.listCardMe = listCardMe;
			this.listCardEnemy = listCardEnemy;
			this.go = go;
		}

		public void end()
		{
			endGame = true;
			// Win plays only when the battle is won and the attacker is this user; a won battle
			// where the user defended still plays Lose.
			if (model.BattleModel.getInstance().isWin && model.BattleModel.getInstance().attackerId == model.UserModel.getInstance().id)
			{
				mAnimator.Play("Win");
			}
			else
			{
				mAnimator.Play("Lose");
			}
		}

		public void nextMe()
		{
			if (!endGame)
			{
				currentMe++;
				if (currentMe < model.BattleModel.getInstance().lstTeam1Point.Count)
				{
					// The search starts at index currentMe, so the card for entry k must sit at k
					// or later; a slot with no matching card skips the animation and score update
					// for that step. With two entries, the first two calls animate and the third
					// calls end.
					for (int i = currentMe; i < listCardMe.Length; i++)
					{
						CardHero component = listCardMe[i].GetComponent<CardHero>();
						if (model.BattleModel.getInstance().lstTeam1Point[currentMe].slot == component.mHero.slotNumber)
						{
							Animator ani = listCardMe[i].GetComponent<Animator>();
							ani.Play("EndGame");
							battlePoint.updatePointMe(model.BattleModel.getInstance().lstTeam1Point[currentMe].point);
							break;
						}
					}
				}
				else
				{
					end();
				}
			}
		}

		public void nextEnemy()
		{
			if (!endGame)
			{
				currentEnemy++;
				if (currentEnemy < model.BattleModel.getInstance().lstTeam2Point.Count)
				{
					for (int i = currentEnemy; i < listCardEnemy.Length; i++)
					{
						CardHero component = listCardEnemy[i].GetComponent<CardHero>();
						if (model.BattleModel.getInstance().lstTeam2Point[currentEnemy].slot == component.mHero.slotNumber)
						{
							Animator ani = listCardEnemy[i].GetComponent<Animator>();
							ani.Play("EndGame");
							battlePoint.updatePointEnemy(model.BattleModel.getInstance().lstTeam2Point[currentEnemy].point);
							break;
						}
					}
				}
				else
				{
					end();
				}
			}
		}

		public override void execute()
		{
			base.execute();
			UnityEngine.Object prefab = Resources.Load("Prefabs/Unity/BattlePoint", typeof(UnityEngine.Object));
			GameObject newObj = UnityEngine.Object.Instantiate(prefab, go.transform.position, go.transform.rotation) as GameObject;
			battlePoint = newObj.GetComponent<BattlePoint>();
			mAnimator = newObj.GetComponent<Animator>();
			battlePoint.mGame = this;
			if (model.BattleModel.getInstance().isDoSuc)
			{
				mAnimator.Play("BattlePoint");
				int totalMe = 0;
				int totalEnemy = 0;
				for (int i = 0; i < model.BattleModel.getInstance().lstTeam1Point.Count; i++)
				{
					totalMe += model.BattleModel.getInstance().lstTeam1Point[i].point;
				}
				for (int j = 0; j < model.BattleModel.getInstance().lstTeam2Point.Count; j++)
				{
					totalEnemy += model.BattleModel.getInstance().lstTeam2Point[j].point;
				}
				battlePoint.pointMe.text = string.Empty + totalMe;
				battlePoint.pointEnemy.text = string.Empty + totalEnemy;
				if (!model.BattleModel.getInstance().isWin || model.BattleModel.getInstance().attackerId != model.UserModel.getInstance().id)
				{
					battlePoint.iconStatus.sprite = battlePoint.spriteLose;
				}
			}
			else
			{
				end();
			}
		}
	}
}
