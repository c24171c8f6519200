/*
 * Reward popup that shows the icon and text passed to onUpdateInfo and destroys itself when
 * confirmed.
 */
using UnityEngine;

public class lr_rewardPopup : MonoBehaviour {

    public UI2DSprite itemIcon;
    public UILabel rewardInfo;

    public void onUpdateInfo(Sprite iSprite, string iInfo) {
        itemIcon.sprite2D = iSprite;
        rewardInfo.text = iInfo;
    }

    public void onConfirmClick() {
        Destroy(this.gameObject);
    }
}
