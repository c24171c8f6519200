/*
 * Reads a reward list sent as a flat run of longs, and can credit each reward to the current
 * player, list it as a row in a popup, or both. fillData walks the list and, for each reward code,
 * builds a model and calls one of the add methods. Each add method instantiates the ItemGif
 * prefab, fills its labels and icon, and stacks it below the previous row using the count field.
 * Balance rewards also call the handler's updateUIInfor so the calling screen can refresh. close
 * removes the popup along with any tutorial overlay.
 */
using System;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;
using melrano;
using UnityEngine;

public class PopupGif : MonoBehaviour
{
	public UIGrid gridView;

	public UILabel title;

	/// <summary>
	/// Number of rows added so far. Each add method places its row at y = -height * count and then
	/// increments count, so rows stack downward in call order.
	/// </summary>
	public int count;

	/// <summary>
	/// Row spacing; for example, the third row (count 2) goes to y = -290.
	/// </summary>
	private int height = 145;

	public void close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("Tutorial"));
		// Closing also destroys the object tagged Tutorial and asks TutorialMng to step to
		// TutLv5_3 at index 2.
		TutorialMng.GetInstance().MoveToNextTutorial(2, "TutLv5_3");
	}

	/// <summary>
	/// The count parameter only fills the quantity label; the row position uses the count field.
	/// </summary>
	public void addItemUse(ItemUseModel mItem, int count)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = "Số lượng: " + count;
		// Only equipment, kungfu and kungfu pieces set a border sprite; the other reward rows hide
		// the border.
		component.border.gameObject.SetActive(false);
		component.name.text = mItem.name;
		component.icon.sprite2D = Util.createSpriteItemUse(mItem.idItem);
		child.transform.position = new Vector3(0f, -(float)this.height * this.count);
		this.count++;
	}

	public void addGem(GemModel mItem, int level)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = "Cấp: " + level;
		component.border.gameObject.SetActive(false);
		component.name.text = mItem.name;
		component.icon.sprite2D = Util.createSpriteGem(mItem.gemId);
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addSoul(HeroModel mHero, int count)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.icon.sprite2D = Util.createSpriteHeroHead(mHero.heroId);
		component.name.text = "Tàn hồn " + mHero.heroName;
		component.border.gameObject.SetActive(false);
		// The level label is blanked because soul rows show only a quantity.
		component.level.text = string.Empty;
		component.count.text = "Số lượng: " + count;
		child.transform.position = new Vector3(0f, -(float)this.height * this.count);
		this.count++;
	}

	public void addSoulKungfu(KungFuModel mKungfu, int count)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.icon.sprite2D = Util.createSpriteKungfu(mKungfu.kungfu_id);
		component.name.text = "Tàn chương " + mKungfu.name;
		// The border sprite name is built from the kungfu type; for example, type 3 gives boder_3.
		component.border.spriteName = "boder_" + mKungfu.type;
		component.level.text = string.Empty;
		component.count.text = "Số lượng: " + count;
		child.transform.position = new Vector3(0f, -(float)this.height * this.count);
		this.count++;
	}

	public void addStar(int star)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = string.Empty + star;
		component.border.gameObject.SetActive(false);
		component.name.text = "Sao";
		component.icon.sprite2D = Util.createSprite("Image/ItemUse/item_star");
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addCup(int cup)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = string.Empty + cup;
		component.border.gameObject.SetActive(false);
		component.name.text = "Cúp";
		component.icon.sprite2D = Util.createSprite("Image/ItemUse/item_cup");
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addItem(ItemModel mItem)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = string.Empty;
		// Equipment shows its level instead of a count, and its border comes from its quality.
		component.level.text = string.Empty + mItem.level;
		component.border.spriteName = "boder_" + mItem.quality;
		component.name.text = mItem.name;
		component.icon.sprite2D = Util.createSpriteItem(mItem.itemId);
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addKungfu(KungFuModel mItem)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = "Võ công";
		component.level.text = string.Empty + mItem.level;
		component.border.spriteName = "boder_" + mItem.type;
		component.name.text = mItem.name;
		component.icon.sprite2D = Util.createSpriteKungfu(mItem.kungfu_id);
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addSilver(long silver)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = string.Empty + silver;
		component.border.gameObject.SetActive(false);
		component.name.text = "Bạc";
		component.icon.sprite2D = Util.createSprite("Image/ItemUse/item_silver");
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	public void addGold(long gold)
	{
		UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/ItemGif", typeof(UnityEngine.Object));
		GameObject child = NGUITools.AddChild(this.gridView.gameObject, (GameObject)prefab);
		ItemGif component = child.GetComponent<ItemGif>();
		component.count.text = string.Empty + gold;
		component.border.gameObject.SetActive(false);
		component.name.text = "Vàng";
		component.icon.sprite2D = Util.createSprite("Image/ItemUse/item_gold");
		child.transform.position = new Vector3(0f, -(float)this.height * count);
		this.count++;
	}

	/// <summary>
	/// Shorthand that both lists the rewards and credits them to the current player.
	/// </summary>
	public void fillData(CommonVector common, ADownload handler)
	{
		this.fillData(common, true, true, handler);
	}

	/// <summary>
	/// Layout: each reward is a type code followed by its fields, and fields marked * are sent only
	/// when isMe is true. 1: itemUseId, count. 2: *userGemId, gemId, level. 3: *userItemId, itemId,
	/// level. 4: *new silver total, amount. 5: *new gold total, amount. 6: heroId, souls. 7: *new
	/// uydanh, stars. 8: *userKungfuId, kungfuId, level. 9: kungfuId, numberSoul. 10: *new trophy,
	/// cups.
	/// </summary>
	public void fillData(CommonVector common, bool isShow, bool isMe, ADownload handler)
	{
		// Any exception, such as an index past the end of aLong, ends parsing silently. Rewards
		// already credited and rows already added stay as they are.
		try
		{
			// Field reads advance i with i++, and the last field of a reward is read without it,
			// so the loop's own i++ lands on the next type code. Example with isMe true: [5, 2000,
			// 100, 1, 7, 3] sets gold to 2000 and shows 100 gold, then i = 3 reads an item-use
			// reward with id 7 and count 3. An unrecognised code skips itself and the one value
			// after it.
			for (int i = 0; i < common.aLong.Count; i++)
			{
				int rewardType = (int)common.aLong[i++];
				if (rewardType == 1)
				{
					int itemUseId = (int)common.aLong[i++];
					int itemUseCount = (int)common.aLong[i];
					ItemUseModel itemUseModel = new ItemUseModel();
					itemUseModel.updateData(itemUseId);
					itemUseModel.count = itemUseCount;
					// isMe applies the reward to UserModel, while isShow only adds the row, so a
					// list can be shown without crediting anyone.
					if (isMe)
					{
						UserModel.getInstance().addItemUse(itemUseId, itemUseCount);
					}
					if (isShow)
					{
						this.addItemUse(itemUseModel, itemUseCount);
					}
				}
				else if (rewardType == 2)
				{
					// The per-player gem id is sent only when isMe is true, so with isMe false the
					// next value is already gemId.
					int gemUserId = 0;
					if (isMe)
					{
						gemUserId = (int)common.aLong[i++];
					}
					int gemId = (int)common.aLong[i++];
					int gemLevel = (int)common.aLong[i];
					GemModel gemModel = new GemModel();
					gemModel.initData(GGDataBase.getInstanse().gemData.getGem(gemId));
					gemModel.level = gemLevel;
					if (isMe)
					{
						gemModel.userId = gemUserId;
						UserModel.getInstance().addGem(gemModel);
					}
					if (isShow)
					{
						this.addGem(gemModel, gemLevel);
					}
				}
				else if (rewardType == 3)
				{
					int itemUserId = 0;
					if (isMe)
					{
						itemUserId = (int)common.aLong[i++];
					}
					int itemId = (int)common.aLong[i++];
					int itemLevel = (int)common.aLong[i];
					ItemModel itemModel = new ItemModel();
					itemModel.initData(GGDataBase.getInstanse().getItem(itemId));
					itemModel.level = itemLevel;
					itemModel.updateSilver();
					if (isMe)
					{
						itemModel.id = itemUserId;
						UserModel.getInstance().addItem(itemModel);
					}
					if (isShow)
					{
						this.addItem(itemModel);
					}
				}
				else if (rewardType == 4)
				{
					long silver;
					if (!isMe)
					{
						silver = common.aLong[i];
					}
					else
					{
						// The first value is the player's new silver total and is stored as is;
						// the second is the amount shown. handler is dereferenced only in these
						// isMe balance branches.
						UserModel.getInstance().silver = common.aLong[i++];
						silver = common.aLong[i];
						handler.updateUIInfor();
					}
					if (isShow)
					{
						this.addSilver(silver);
					}
				}
				else if (rewardType == 5)
				{
					long gold;
					if (!isMe)
					{
						gold = common.aLong[i];
					}
					else
					{
						UserModel.getInstance().gold = common.aLong[i++];
						gold = common.aLong[i];
						handler.updateUIInfor();
					}
					if (isShow)
					{
						this.addGold(gold);
					}
				}
				else if (rewardType == 6)
				{
					int heroId = (int)common.aLong[i++];
					int soul = (int)common.aLong[i];
					HeroModel heroModel = new HeroModel();
					heroModel.updateData(GGDataBase.getInstanse().getHero(heroId));
					heroModel.soul = soul;
					if (isMe)
					{
						UserModel.getInstance().addSoulHero(heroModel);
					}
					if (isShow)
					{
						this.addSoul(heroModel, soul);
					}
				}
				else if (rewardType == 7)
				{
					int star;
					if (!isMe)
					{
						star = (int)common.aLong[i];
					}
					else
					{
						// Stars update uydanh in the same total-then-amount order.
						UserModel.getInstance().uydanh = (int)common.aLong[i++];
						star = (int)common.aLong[i];
						handler.updateUIInfor();
					}
					if (isShow)
					{
						this.addStar(star);
					}
				}
				else if (rewardType == 8)
				{
					int kungFuUserId = 0;
					if (isMe)
					{
						kungFuUserId = (int)common.aLong[i++];
					}
					int kungFuId = (int)common.aLong[i++];
					int level = (int)common.aLong[i];
					KungFuModel kungFuModel = GGDataBase.getInstanse().getKungFu(kungFuId).ShallowCopy();
					kungFuModel.level = level;
					if (isMe)
					{
						kungFuModel.id = kungFuUserId;
						UserModel.getInstance().addKungfu(kungFuModel);
					}
					if (isShow)
					{
						this.addKungfu(kungFuModel);
					}
				}
				else if (rewardType == 9)
				{
					int soulKungFuId = (int)common.aLong[i++];
					int numberSoul = (int)common.aLong[i];
					KungFuModel kungFuSoulModel = GGDataBase.getInstanse().getKungFu(soulKungFuId).ShallowCopy();
					kungFuSoulModel.numberSoul = numberSoul;
					if (isMe)
					{
						UserModel.getInstance().addSoulKungfu(kungFuSoulModel);
					}
					if (isShow)
					{
						this.addSoulKungfu(kungFuSoulModel, numberSoul);
					}
				}
				else if (rewardType == 10)
				{
					int cup;
					if (!isMe)
					{
						cup = (int)common.aLong[i];
					}
					else
					{
						// Trophies follow the same total-then-amount order as silver, gold and
						// stars.
						UserModel.getInstance().trophy = (int)common.aLong[i++];
						cup = (int)common.aLong[i];
						handler.updateUIInfor();
					}
					if (isShow)
					{
						this.addCup(cup);
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
