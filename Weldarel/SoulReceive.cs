/*
 * Shows the heroes whose souls were just received: slot i is switched on with the head icon of the
 * i-th hero id, and close destroys the popup.
 */
using System;
using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using UnityEngine;

public class SoulReceive : MonoBehaviour
{
	public GameObject[] soul;

	public UI2DSprite[] iconHero;

	public void initData(int[] arrHero)
	{
		// Slots past the number of ids are left unchanged.
		for (int i = 0; i < arrHero.Length; i++)
		{
			this.soul[i].SetActive(true);
			this.iconHero[i].sprite2D = Util.createSpriteHeroHead(arrHero[i]);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
