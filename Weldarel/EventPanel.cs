/*
 * Lists the cached event texts as rows and sends gift codes, then shows the granted rewards in a
 * popup. Start uses the cached list or, when it is empty, requests it; the reply fills the cache
 * first and then the rows.
 */
using System;
using weldarel;
using weldarel.database;
using weldarel.model;
using melrano;
using UnityEngine;

public class EventPanel : ADownload
{
	public UIInput inputGiftCode;

	public GameObject gridView;

	public UIGrid gridContent;

	public GameObject contentGiftCode;

	private void Start()
	{
		// The list reply always leaves at least one entry, so after one reply this check finds
		// entries and fills from the cache.
		if (GGDataBase.getInstanse().listEvent.Count == 0)
		{
			GGMethod.getInstance().getEvents(this);
		}
		else
		{
			this.fillData();
		}
		if (GGMethod.SubmitApple)
		{
			this.contentGiftCode.SetActive(false);
		}
	}

	public void fillData()
	{
		this.gridContent.cellHeight = 130f;
		int row = 0;
		// Walks the list from last to first, so the last entry becomes the top row. Rows are
		// placed 129 units apart by hand; for example, the third row goes to y = -258.
		for (int i = GGDataBase.getInstanse().listEvent.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/InboxScene/InboxItem", typeof(UnityEngine.Object));
			GameObject item = NGUITools.AddChild(this.gridView, (GameObject)prefab);
			InboxItem inboxItem = item.GetComponent<InboxItem>();
			inboxItem.labelText.text = GGDataBase.getInstanse().listEvent[i];
			item.transform.localPosition = new Vector3(0f,(float) (row * -129));
			row++;
		}
		this.gridView.GetComponent<UIScrollView>().ResetPosition();
	}

	private void Update()
	{
	}

	public void sendGiftCode()
	{
		// An empty code sends nothing.
		if (this.inputGiftCode.value.Length > 0)
		{
			GGMethod.getInstance().sendGiftCode(this.inputGiftCode.value, this);
		}
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.SEND_GIFTCODE)
		{
			CommonVector common = GGMethod.parse<CommonVector>(data);
			UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupGif popupGif = popup.GetComponent<PopupGif>();
			// Passing this panel as handler both credits the rewards to the player and lists them.
			// The popup title comes from the reply's first string.
			popupGif.fillData(common, this);
			popupGif.title.text = common.aString[0];
		}
		else if (actionId == GGMethod.LIST_EVENT)
		{
			CommonVector commonVector = GGMethod.parse<CommonVector>(data);
			for (int i = 0; i < commonVector.aString.Count; i++)
			{
				GGDataBase.getInstanse().listEvent.Add(commonVector.aString[i]);
			}
			// With no events, a placeholder message is stored as the only entry, so the list shows
			// one row.
			if (commonVector.aString.Count == 0)
			{
				GGDataBase.getInstanse().listEvent.Add("Hiện tại không có sự kiện nào");
			}
			this.fillData();
		}
	}
}
