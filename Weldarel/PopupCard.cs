/*
 * Card top-up popup: three toggles pick a card type code, and naptien sends that type with the
 * serial and code through GGMethod.napThe, with this popup as the callback, or shows a toast when
 * input is incomplete.
 */
using UnityEngine;
using weldarel.model;
using melrano;

public class PopupCard : weldarel.ADownload
{
	public UIInput txtSerial;
	public UIInput txtCode;
	public UIToggle[] card;
	/// <summary>
	/// Only the toggle handlers set this, and it stays empty until one of them runs while its
	/// toggle is on.
	/// </summary>
	string cardType = string.Empty;

	public void cardMobi ()
	{
		if (card [2].value) {
			card [0].value = false;
			card [1].value = false;
			cardType="MOBI";
		}
	}

	public void cardVietel ()
	{
		if (card [0].value) {
			card [1].value = false;
			card [2].value = false;
			cardType="VTT";
		}
	}

	public void cardVina ()
	{
		if (card [1].value) {
			card [0].value = false;
			card [2].value = false;
			cardType = "VINA";
		}
	}

	public void naptien ()
	{
		if (!txtCode.value.Equals (string.Empty) && !txtSerial.value.Equals (string.Empty) && (card [0].value || card [2].value || card [1].value)) {
			GGMethod.getInstance().napThe(cardType,txtSerial.value,txtCode.value,this);
		} else {
			if(!card [0].value && !card[2].value && !card[1].value)
			{
				ToastMsg("Bạn chưa chọn loại thẻ");
			}else{
				ToastMsg ("Bạn phải nhập đủ thông tin");
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// This sets the type only if toggle 0 is already on.
		cardVietel ();
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		
	}
}
