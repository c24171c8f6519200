/*
 * Lists system messages top-down in a scroll view whose height is taken as 772. Rows have
 * different heights, so each row is placed from the previous row's centre and height.
 */
using weldarel.model;
using UnityEngine;

public class PopupListThongBao : MonoBehaviour
{
    public GameObject goScrollView;

    void Start()
    {
        for (int j = 0; j < goScrollView.transform.childCount; j++)
        {
            Destroy(goScrollView.transform.GetChild(j).gameObject);
        }

        // int.MaxValue marks that no row has been placed yet.
        float yItem = int.MaxValue;
        float hItemPrev = -1;
        float hScrollView = 772;
        float yPaddingTop = 0;
        float yPaddingBottom = 10;
        for (int index = UserModel.getInstance().listMsgSystem.Count - 1; index >= 0; index --)
        {
            Object prefab = Resources.Load("Prefabs/NGUI/HomeScene/ThongbaoItem", typeof(Object));
            GameObject item = NGUITools.AddChild(goScrollView, (GameObject)prefab);
            ThongbaoItemScript itemscript = item.GetComponent<ThongbaoItemScript>();
            itemscript.SetText(UserModel.getInstance().listMsgSystem[index]);
            // The height is read after SetText, which resizes the row to fit its text.
            float hItem = itemscript.GetItemHeight();            

            if (yItem == int.MaxValue)
            {
                // For example, a first row 100 high sits at 386 - 50 = 336. A next row 60 high
                // goes to 336 - 50 - 30 - 10 = 246.
                float y = hScrollView / 2 - hItem / 2 - yPaddingTop;
                item.transform.localPosition = new Vector3(0, y);
                yItem = y;
                hItemPrev = hItem;
            }
            else
            {
                float y = yItem - hItemPrev / 2 - hItem / 2 - yPaddingBottom;
                item.transform.localPosition = new Vector3(0, y);
                yItem = y;
                hItemPrev = hItem;
            }
        }
    }

    void Update()
    {

    }
}
