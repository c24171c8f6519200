/*
 * Scroll-list row that shows one text entry passed in through onUpdateData and carries its row
 * index.
 */
using weldarel;

public class Clan_ActivityItem : UnityEngine.MonoBehaviour, iSVIPool
{
    public UILabel content;
    public void onUpdateData(string iData)
    {
        this.content.text = iData;
    }

    public int svItemIndex
    {
        get;
        set;
    }
}
