/*
 * Keeps a scroll list of NGUI rows virtualised along one axis: only rows whose span overlaps the
 * panel get a GameObject, and those objects are reused from a pool. SetListData and AddListData
 * store the data and ask the subclass for each row's size. They then lay rows end to end from 0,
 * downward for vertical lists and rightward for horizontal ones. UpdateScroll, hooked to the
 * scroll view by InitPool, compares each row's span with the panel after the current drag offset.
 * It recycles rows that left the panel and fills rows that entered it through GetGo and
 * SetItemData. InitPool must run before any data is set, because the offset zero and the panel
 * size come from it.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One pooled row object; index -1 with isAvail true means GetGo may hand it out again.
/// </summary>
public class PoolItemNew
{
    public GameObject go;
    public int index = -1;
    public bool isAvail;
    /// <summary>
    /// Marks the entry free and hides its object; the object's labels keep their old content until
    /// SetItemData writes new data.
    /// </summary>
    public void RecycleItem()
    {
        this.index = -1;
        this.isAvail = true;
        this.go.SetActive(false);
    }
}
public abstract class BaseScrollListPoolNew<T>
{
    /// <summary>
    /// TYPE_HOR is 1 and TYPE_VER defaults to 0; currentType is compared only with TYPE_VER, so any
    /// other value is treated as horizontal.
    /// </summary>
    public int TYPE_HOR = 1;
    public int TYPE_VER;
    /// <summary>
    /// Grows by one entry each time GetGo finds no free object and never shrinks; entries are only
    /// recycled.
    /// </summary>
    List<PoolItemNew> mLstGoPool = new List<PoolItemNew>();
    public List<T> mLstData = new List<T>();
    public UIScrollView mScrollView;
    /// <summary>
    /// InitPool sets only the pair for the list's axis; the other pair stays -1.
    /// </summary>
    private float yScrollInit = -1;
    private float xScrollInit = -1;
    private float heightScroll = -1;
    private float widthScroll = -1;
    public int currentType;

    /// <summary>
    /// These lists run parallel to mLstData: entry i holds row i's size along the axis and its
    /// local position under the scroll view.
    /// </summary>
    public List<float> mLstItemSize = new List<float>();
    public List<Vector2> mLstItemPos = new List<Vector2>();

    /// <summary>
    /// Assigns UpdateScroll as the scroll view's update callback and records the starting local
    /// position and the panel height or width. UpdateScroll later uses these as the zero of the
    /// offset and as the visible length.
    /// </summary>
    public void InitPool(UIScrollView scrollView, int type)
    {
        currentType = type;
        mScrollView = scrollView;
        mScrollView.mUpdateScrollCallback = UpdateScroll;
        if (type == TYPE_VER)
        {
            yScrollInit = mScrollView.transform.localPosition.y;
            heightScroll = mScrollView.panel.height;
        }
        else
        {
            xScrollInit = mScrollView.transform.localPosition.x;
            widthScroll = mScrollView.panel.width;
        }
    }

    Vector2 GetItemPosition(int itemIdx)
    {
        return this.mLstItemPos[itemIdx];
    }
    void ScrollToFirst()
    {
        if (mScrollView == null)
            return;

        mScrollView.ResetPosition();
    }

    /// <summary>
    /// A drag amount of 1 on the list's axis is the bottom or right end; the second call passes
    /// true so the scroll bars follow.
    /// </summary>
    public void ScrollToLast()
    {
        if (mScrollView == null)
            return;
        if (currentType == TYPE_VER)
        {
            mScrollView.SetDragAmount(0, 1f, false);
            mScrollView.SetDragAmount(0, 1f, true);
        }
        else
        {
            mScrollView.SetDragAmount(1f, 0, false);
            mScrollView.SetDragAmount(1f, 0, true);
        }
    }
    public void UpdateScroll()
    {
        if (mScrollView == null)
            return;
        float y = 0;
        // offset is how far the view has moved from where InitPool found it; a vertical view now
        // at y 200 that started at 0 gives offset 200.
        float offset = 0;
        if (currentType == TYPE_VER)
        {
            y = mScrollView.gameObject.transform.localPosition.y;
            offset = y - yScrollInit;
        }
        else
        {
            y = mScrollView.gameObject.transform.localPosition.x;
            offset = y - xScrollInit;
        }

        foreach (PoolItemNew item in mLstGoPool)
        {
            // Row 0 and the last row are never recycled here, so they stay active once shown.
            if (!item.isAvail && item.index != 0 && item.index != mLstData.Count - 1)
            {
                if (currentType == TYPE_VER)
                {
                    // The row's top is measured down from the panel top. With offset 200 and panel
                    // height 600, a row at y -250 of size 120 spans 50 to 170 and stays. A row at
                    // y 0 of size 100 spans -200 to -100 and is recycled.
                    float minY = -this.mLstItemPos[item.index].y - offset;
                    float maxY = minY + this.mLstItemSize[item.index];
                    if (minY > heightScroll || maxY < 0)
                        item.RecycleItem();
                }
                else
                {
                    // Horizontal rows move left as offset goes negative; a row at x 300 of width
                    // 100 with offset -350 spans -50 to 50 and stays.
                    float minX = this.mLstItemPos[item.index].x + offset;
                    float maxX = minX + this.mLstItemSize[item.index];
                    if (minX > widthScroll || maxX < 0)
                        item.RecycleItem();
                }
            }
        }
        // itemIdx tracks the position in mLstData, so it must rise on every path through the loop,
        // skipped rows included.
        int itemIdx = 0;
        foreach (T data in mLstData)
        {
            if (currentType == TYPE_VER)
            {
                float minY = -this.mLstItemPos[itemIdx].y - offset;
                float maxY = minY + this.mLstItemSize[itemIdx];
                // Rows outside the panel or already owning an active object are left alone, so
                // each index gets at most one object.
                if (minY > heightScroll || maxY < 0 || IsItemShow(itemIdx))
                {
                    itemIdx++;
                    continue;
                }
            }
            else
            {
                float minX = this.mLstItemPos[itemIdx].x + offset;
                float maxX = minX + this.mLstItemSize[itemIdx];
                if (minX > widthScroll || maxX < 0 || IsItemShow(itemIdx))
                {
                    itemIdx++;
                    continue;
                }
            }

            // This may reuse an object recycled by the first loop; its name, position and data are
            // all rewritten before use.
            GameObject go = GetGo(itemIdx);
            go.name = "item_" + itemIdx;
            go.SetActive(true);
            go.transform.localPosition = new Vector2(this.GetItemPosition(itemIdx).x, this.GetItemPosition(itemIdx).y);
            SetItemData(go, data);
            itemIdx++;
        }
    }

    /// <summary>
    /// Linear scan of the pool for an active entry holding this row.
    /// </summary>
    bool IsItemShow(int itemIdx)
    {
        foreach (PoolItemNew item in mLstGoPool)
        {
            if (!item.isAvail && item.index == itemIdx)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gives the last row an object even when it is off screen, since UpdateScroll never recycles
    /// it. The check looks at every entry's index, and recycled entries carry -1.
    /// </summary>
    void CheckToAddLastItem()
    {
        if (mLstData.Count == 0)
            return;

        int itemIdx = mLstData.Count - 1;
        bool exist = false;
        foreach (PoolItemNew item in mLstGoPool)
        {
            if (item.index == itemIdx)
                exist = true;
        }

        if (!exist)
        {
            GameObject go = GetGo(itemIdx);
            go.SetActive(true);
            go.transform.localPosition = new Vector2(this.GetItemPosition(itemIdx).x, this.GetItemPosition(itemIdx).y);
            SetItemData(go, mLstData[itemIdx]);
        }
    }

    /// <summary>
    /// Moves the view by the chosen row's distance from row 0, then refreshes the visible rows. An
    /// id outside 0 to count-1 leaves value at 0, so the view does not move. The move is added to
    /// the current position rather than set.
    /// </summary>
    public void setFirstItemIndex(int id)
    {
        if (mScrollView == null)
            return;

        if (currentType == TYPE_VER)
        {
            float value = 0;
            for (int i = 0; i < this.mLstItemSize.Count; i++)
            {
                if (i == id)
                {
                    // Row positions are negative going down, so negating gives an upward move; row
                    // 2 at y -250 moves the view 250.
                    value = -this.mLstItemPos[i].y;
                    break;
                }
            }
            mScrollView.MoveRelative(new Vector3(0, value));
        }

        else
        {
            float value = 0;
            for (int i = 0; i < this.mLstItemSize.Count; i++)
            {
                if (i == id)
                {
                    value = this.mLstItemPos[i].x;
                    break;
                }
            }
            mScrollView.MoveRelative(new Vector3(-value, 0));
        }
        UpdateScroll();
    }

    /// <summary>
    /// Fallback size for every row; subclasses may override the indexed form to size rows one by
    /// one.
    /// </summary>
    public abstract float GetItemSize();
    public virtual float GetItemSize(int index)
    {
        return GetItemSize();
    }
    public abstract string GetPrefabName();
    public abstract void SetItemData(GameObject go, T data);

    /// <summary>
    /// Returns the entry whose index matches, active or not, or null.
    /// </summary>
    PoolItemNew getPool(int itemIdx)
    {
        foreach (PoolItemNew item in mLstGoPool)
        {
            if (item.index == itemIdx)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Hands out the first free pooled object, marked for itemIdx. If none is free, it loads the
    /// prefab from Resources and adds a new child under the scroll view.
    /// </summary>
    GameObject GetGo(int itemIdx)
    {
        foreach (PoolItemNew item in mLstGoPool)
        {
            if (item.isAvail)
            {
                item.index = itemIdx;
                item.isAvail = false;
                return item.go;
            }
        }
        string path = GetPrefabName();

        Object prefab = Resources.Load(path, typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(mScrollView.gameObject, (GameObject)prefab);

        PoolItemNew poolItem = new PoolItemNew();
        poolItem.isAvail = false;
        poolItem.index = itemIdx;
        poolItem.go = go;
        mLstGoPool.Add(poolItem);
        return go;
    }
    /// <summary>
    /// Replaces all data: resets the view to its start, recycles every row, rebuilds sizes and
    /// positions, then shows the visible rows plus the last row.
    /// </summary>
    public void SetListData(List<T> lst, int firstIndex = 0)
    {
        ScrollToFirst();

        for (int i = 0; i < mLstGoPool.Count; i++)
        {
            mLstGoPool[i].RecycleItem();
        }

        mLstData.Clear();
        mLstItemPos.Clear();
        mLstItemSize.Clear();

        // Data is added before sizes are asked for, since an indexed GetItemSize may read
        // mLstData.
        mLstData.AddRange(lst);
        for (int i = 0; i < lst.Count; i++)
        {
            mLstItemSize.Add(GetItemSize(i));
        }

        if (lst.Count > 0)
        {
            // Rows are laid end to end from 0: vertical sizes 100, 150, 120 give y 0, -100, -250,
            // and horizontal ones give x 0, 100, 250.
            mLstItemPos.Add(new Vector2(0, 0));
            float beginPos = 0;
            if (currentType == TYPE_VER)
                beginPos -= mLstItemSize[0];
            else
                beginPos += mLstItemSize[0];
            for (int i = 1; i < lst.Count; i++)
            {
                if (currentType == TYPE_VER)
                {
                    mLstItemPos.Add(new Vector2(0, beginPos));
                    beginPos -= mLstItemSize[i];
                }
                else
                {
                    mLstItemPos.Add(new Vector2(beginPos, 0));
                    beginPos += mLstItemSize[i];
                }
            }
        }
        ResetPool();
        UpdateScroll();
        CheckToAddLastItem();
    }
    public void ResetPool()
    {
        foreach (PoolItemNew item in mLstGoPool)
            item.RecycleItem();
    }

    /// <summary>
    /// Appends rows after the current last one without moving the view or recycling shown rows; on
    /// an empty list it goes through SetListData instead.
    /// </summary>
    public void AddListData(List<T> lst, bool scrollToLast)
    {
        if (mLstData.Count == 0)
        {
            SetListData(lst, 0);
            return;
        }
        // beforeCount is the index of the old last row, not the count.
        int beforeCount = mLstData.Count - 1;
        mLstData.AddRange(lst);
        for (int i = 0; i < lst.Count; i++)
        {
            mLstItemSize.Add(GetItemSize(beforeCount + 1 + i));
        }
        float beginPos = 0;
        if (currentType == TYPE_VER)
        {
            // The next start is the old last row's position plus its size along the axis; a last
            // row at y -250 of size 120 puts the first new row at -370.
            beginPos = mLstItemPos[beforeCount].y;
            beginPos -= mLstItemSize[beforeCount];
        }
        else
        {
            beginPos = mLstItemPos[beforeCount].x;

            beginPos += mLstItemSize[beforeCount];
        }
        for (int i = 0; i < lst.Count; i++)
        {
            if (currentType == TYPE_VER)
            {
                mLstItemPos.Add(new Vector2(0, beginPos));
                beginPos -= mLstItemSize[beforeCount + 1 + i];
            }
            else
            {
                mLstItemPos.Add(new Vector2(beginPos, 0));
                beginPos += mLstItemSize[beforeCount + 1 + i];
            }
        }
        UpdateScroll();
        CheckToAddLastItem();
    }
}
