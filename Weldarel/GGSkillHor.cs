/*
 * Does the same job as GGSkill for skills that sweep the board: hit1, hit2 and hit3 each run their
 * own callback and play HitClip when it is set, so the card action can strike three groups of
 * targets at separate moments; finished runs mCallBack, then destroys the object.
 */
using System;
using UnityEngine;
using weldarel.model;
using weldarel;

public class GGSkillHor : MonoBehaviour
{
	public CallFunc mCallBack;

	public CallFunc mEffectCall;

	public CallFunc mEffectHit1;

	public CallFunc mEffectHit2;

	public CallFunc mEffectHit3;

	public AudioClip HitClip;

	public AudioClip EffClip;

	public int countHit = 1;

	public bool isSpecial = true;

	public void EffectFinished()
	{
		if (mEffectCall != null)
		{
			mEffectCall.execute();
		}
	}

	public void Start()
	{
		Animator animator = base.GetComponent<Animator>();
		// Scales every animation on this effect by the user's game speed, so a speed of 2 plays it
		// twice as fast.
		animator.speed = UserModel.getInstance().speedGame;
	}

	public void finished()
	{
		if (mCallBack != null)
		{
			mCallBack.execute();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void playSound()
	{
	}

	public void playSoundEff()
	{
		GGSoundManger.PlaySFX(EffClip);
	}

	public void hit1()
	{
		if (mEffectHit1 != null)
		{
			mEffectHit1.execute();
		}
		if (HitClip != null)
		{
			GGSoundManger.PlaySFX(HitClip);
		}
	}

	public void hit2()
	{
		if (mEffectHit2 != null)
		{
			mEffectHit2.execute();
		}
		if (HitClip != null)
		{
			GGSoundManger.PlaySFX(HitClip);
		}
	}

	public void hit3()
	{
		if (mEffectHit3 != null)
		{
			mEffectHit3.execute();
		}
		if (HitClip != null)
		{
			GGSoundManger.PlaySFX(HitClip);
		}
	}
}
