/*
 * Hides and shows the children of an NGUI scroll view as it moves. Each time the scroll bars
 * update, every child except the first and last is made active when its local position lies inside
 * the panel's clip region, widened by one grid cell on each side, and inactive otherwise. Start
 * caches the UIGrid cell size and the starting clip position that these bounds are measured from.
 */
using UnityEngine;
using weldarel;

public class GGScrollView : UIScrollView {

    private float cellWidth;
    private float cellHeight;
    private float startX;
    private float startY;
    
    bool checkInContent(Transform child){
		Vector4 clipRegion = panel.finalClipRegion;
        Vector3 childPosScr = child.localPosition;
        // Vertically, the top edge is how far the clip centre has moved since Start, and the
        // region reaches down by the clip height w. Horizontally, it starts at the same kind of
        // offset and reaches right by the width z. A child one cell outside the region still
        // counts as inside.
        if (childPosScr.y - cellHeight <=  (clipRegion.y  -startY) && childPosScr.y +cellHeight >= (clipRegion.y - startY - clipRegion.w)
        && childPosScr.x >= (clipRegion.x -startX - cellWidth) && childPosScr.x<= (clipRegion.x -startX) + clipRegion.z + cellWidth)
        return true;
        return false;
    }
	void Start () {
        cellWidth = GetComponent<UIGrid>().cellWidth;
        cellHeight = GetComponent<UIGrid>().cellHeight;
        startX = panel.finalClipRegion.x;
        startY = panel.finalClipRegion.y;
	}

    public override void UpdateScrollbars (bool recalculateBounds)
    {
        base.UpdateScrollbars(recalculateBounds);
        for(int i = 0; i < transform.childCount; i++) {
			if(i==0||i==transform.childCount-1)
				continue;
			if (checkInContent(transform.GetChild(i)))
            {
                if (!transform.GetChild(i).gameObject.activeSelf)
                {
					transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            else
            {
				if (transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
		}
    }
}
