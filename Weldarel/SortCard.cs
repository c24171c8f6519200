/*
 * A draggable hero card on the formation screen, built on NGUI's UIDragDropItem. Awake hides the
 * four visuals and caches the SortHeroScene found on the "Scripts" object. Once mHero is assigned,
 * setAvatar fills in and shows those visuals. onClick asks the scene to show this card's hero
 * stats. OnDragDropRelease replaces the base drop handling so that a card dropped onto another
 * slot sends the child found there back to the card's former parent. The scene then renumbers the
 * cards.
 */
using UnityEngine;
using weldarel.model;
using weldarel.database;
using weldarel.util;

public class SortCard : UIDragDropItem
{
	
	public SortHeroSlot mHero;
	
	public UI2DSprite avatar;
	public UISprite bg;
	public UISprite classIcon;
	public UISprite order;

	public SortHeroScene sceneScript;

	public int position;
	
	// Use this for initialization
	public void Awake()
	{
		classIcon.enabled = false;
		order.enabled = false;
		avatar.enabled = false;
		bg.enabled = false;
		GameObject scripts = GameObject.Find ("Scripts");
		sceneScript = scripts.GetComponent<SortHeroScene>();

	}

	public void setAvatar () {

		avatar.sprite2D = Util.createSpriteHeroCard (mHero.heroId);
		avatar.GetComponent<UIWidget>().MakePixelPerfect ();
		// MakePixelPerfect first sets the sprite to its native size, so this half scale is
		// relative to the native card art.
		avatar.transform.localScale = new Vector3 (0.5f, 0.5f);
		bg.spriteName = "card_bgr_"+GGDataBase.getInstanse().getHero (mHero.heroId).heroType;
		avatar.enabled = true;
		bg.enabled = true;
		classIcon.enabled = true;
		order.enabled = true;
		HeroModel hero = GGDataBase.getInstanse().getHero(mHero.heroId);
		classIcon.spriteName = "class_" + hero.heroType;
	}

	public void onClick () {
		if (mHero != null) {
			GameObject scripts = GameObject.Find ("Scripts");
			SortHeroScene scene = scripts.GetComponent<SortHeroScene>();
			scene.fillData (mHero.heroId);
		}
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		if (!cloneOnDrag)
		{
			// int.MinValue clears the touch that owned the drag.
			mTouchID = int.MinValue;
			if (mCollider != null) mCollider.enabled = true;
			
			// Find the drop container
			UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
			
			if (container != null)
			{
				// The item was dropped into a drop target -- make it a child of the table or grid
				mTrans.parent = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
				Vector3 pos = mTrans.localPosition;
				pos.z = 0f;
				mTrans.localPosition = pos;
			}
			else
			{
				// -- make it a child of the original parent
				mTrans.parent = mParent;
			} 
			
			// Figure out the new parent
			Transform t = mParent;
			// t keeps the card's previous parent. It is later the destination for the displaced
			// child and the source of the old grid and table, which must reposition too.
			UIGrid oldGrid = NGUITools.FindInParents<UIGrid>(t);
			UITable oldTable = NGUITools.FindInParents<UITable>(t);
			
			mParent = mTrans.parent;
			mGrid = NGUITools.FindInParents<UIGrid>(mParent);
			mTable = NGUITools.FindInParents<UITable>(mParent);

			// FindChild searches only direct children of the new grid for the name "Avatar". When
			// one is found, it is moved back to t below.
			Transform displacedAvatar = mGrid.transform.FindChild ("Avatar");
			if (displacedAvatar == null) {
				print("fucking null");
			}
			
			// Re-enable the drag scroll view
			if (mDragScrollView != null)
				mDragScrollView.enabled = true;
			
			NGUITools.MarkParentAsChanged(gameObject);
			
			
			// Re-position the table or the grid
			if (mTable != null)
				mTable.repositionNow = true;
			if (mGrid != null)
				mGrid.repositionNow = true;


			if (displacedAvatar != null) {
				displacedAvatar.parent = t;
				NGUITools.MarkParentAsChanged(displacedAvatar.gameObject);
			}
			if (oldTable != null) oldTable.repositionNow = true;
			if (oldGrid != null) oldGrid.repositionNow = true;
			
			// The scene's order labels and sorted flag change only when such a child was found and
			// moved.
			if (displacedAvatar != null) {
				sceneScript.updateOrder ();
				sceneScript.sorted = true;
			}
		
		}
		else
		{
			// When cloneOnDrag is set, the dragged copy is destroyed on release and no swap
			// happens.
			NGUITools.Destroy(gameObject);
		}
	}
}
