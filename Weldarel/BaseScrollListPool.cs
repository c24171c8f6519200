/*
 * Shows a long vertical NGUI list while only binding pooled GameObjects to rows whose band
 * overlaps the panel's height. Subclasses supply the row's x, first y, height, prefab path and the
 * binding of data to a row object. InitPool must run first: it makes UpdateScroll the scroll
 * view's callback and records the starting scroll y and panel height, which every visibility test
 * compares against. SetListData replaces the data, recycles every pooled row and rebinds from the
 * top, while AddListData appends and rebinds in place. Each PoolItem is either free (isAvail) or
 * bound to one data index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// where T is your item model
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class BaseScrollListPool<T>
{
    public UIScrollView mScrollView;
    List<PoolItem> mLstGoPool = new List<PoolItem>();
    List<T> mLstData = new List<T>();
    /// <summary>
    /// Both stay -1 until InitPool copies the real scroll position and panel height.
    /// </summary>
    float yScrollInit = -1;
    float heightScroll = -1;

    public abstract float GetItemX();
    public abstract float GetFirstItemY();
    public abstract float GetItemHeight();
    public abstract string GetPrefabName();
    public abstract void SetItemData(GameObject go, T data);

    public void InitPool(UIScrollView scrollView)
    {
        mScrollView = scrollView;
        mScrollView.mUpdateScrollCallback = UpdateScroll;
        yScrollInit = mScrollView.transform.localPosition.y;
        heightScroll = mScrollView.panel.height;
    }

    float GetItemYPosition(int itemIdx)
    {
        float yy = GetFirstItemY();
        // Rows run downward from the first y; with first y 0 and height 136, index 3 sits at -408.
        return yy - itemIdx * GetItemHeight();
    }


    //scroll active area to first item
    void ScrollToFirst()
    {

        if (mScrollView == null){
            return;
        }
        mScrollView.ResetPosition();
    }
    ////scroll active area to last item
    public void ScrollToLast()
    {

        if (mScrollView == null)
        {
            return;
        }
        // Moves the vertical drag amount to 1, the bottom end of the content.
        mScrollView.SetDragAmount(0, 1, false);
        mScrollView.SetDragAmount(0, 1, true);
    }

    public void UpdateScroll()
    {
        if (mScrollView == null)
        {
            return;
        }
        float currentPosY = mScrollView.gameObject.transform.localPosition.y;
        // Grows as the content is dragged upward, so it is how far the list has scrolled past its
        // start.
        float scrollYChange = currentPosY - yScrollInit;
        float itemH = GetItemHeight();
        //recycle item away bounds
        foreach (PoolItem poolItem in mLstGoPool)
        {
            if (poolItem.isAvail != true)
            {
                // The first and last rows are never recycled by this loop, so they stay bound once
                // shown.
                if (poolItem.index != 0 && poolItem.index != mLstData.Count - 1)
                {
                    // Row band measured from the panel top: with height 136, panel 400 and no
                    // scroll, index 3 gives 408 > 400 and is recycled; after scrolling 300 it
                    // gives 108 and stays.
                    float minBorder = poolItem.index * itemH - scrollYChange;
                    float maxBorder = minBorder + itemH;
                    if (minBorder > heightScroll || maxBorder < 0)
                    {
                        poolItem.RecycleItem();
                    }
                }
            }
        }

        // update new item appear
        int idx = 0;
        foreach (T data in mLstData)
        {
            float minBorder = idx * itemH - scrollYChange;
            float maxBorder = minBorder + itemH;
            // Skips rows outside the panel and rows that already have a bound object, so each
            // index is bound at most once per pass.
            if (minBorder > heightScroll || maxBorder < 0 || IsItemShow(idx) == true)
            {
                idx++;
                continue;
            }
            // Reuses a free pooled object or instantiates a new one, already marked with this
            // index.
            GameObject go = GetGo(idx);
            go.SetActive(true);
            go.transform.localPosition = new Vector2(GetItemX(), GetItemYPosition(idx));
            SetItemData(go, data);
            idx++;
        }
    }


    public List<T> getListData()
    {
        return mLstData;
    }

    /// <summary>
    /// Binds the last data row even when it is off screen, unless some pool entry already holds
    /// that index.
    /// </summary>
    void CheckToAddLastItem()
    {
        if (mLstData.Count == 0){
            return;
        }
        int indexLastItem = mLstData.Count - 1;
        bool isExisstLastItem = false;

        foreach (PoolItem pool in mLstGoPool){
            if (pool.index == indexLastItem)
            {
                isExisstLastItem = true;
            }
        }
        if (isExisstLastItem == false)
        {
            GameObject go = GetGo(indexLastItem);
            go.SetActive(true);
            go.transform.localPosition = new Vector2(GetItemX(), GetItemYPosition(indexLastItem));
            SetItemData(go, mLstData[indexLastItem]);
        }

    }
    //Check item existed on scrollview
    bool IsItemShow(int itemIdx)
    {
        foreach (PoolItem item in mLstGoPool)
        {
            if (item.isAvail == false && item.index == itemIdx)
            {
                return true;
            }
        }
        return false;
    }
    // lay item tu pool
    GameObject GetGo(int itemIdx)
    {
        // Takes the first free entry; only when none is free is the prefab loaded from Resources
        // and added under the scroll view, growing the pool.
        foreach (PoolItem item in mLstGoPool)
        {
            if (item.isAvail == true)
            {
                item.index = itemIdx;
                item.isAvail = false;
                return item.go;
            }
        }

        string path = GetPrefabName();
        UnityEngine.Object prefab = Resources.Load(path, typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(mScrollView.gameObject, (GameObject)prefab);

        PoolItem itemAvail = new PoolItem();
        itemAvail.isAvail = false;
        itemAvail.index = itemIdx;
        itemAvail.go = go;
        mLstGoPool.Add(itemAvail);
        return go;
    }

    public void SetListData(List<T> lst)
    {
        // The view is reset to the top before rebinding so UpdateScroll measures visibility from
        // the start of the new list.
        ScrollToFirst();
        mLstData.Clear();
        mLstData.AddRange(lst);
        ResetPool();
        UpdateScroll();
        CheckToAddLastItem();
    }

    /// <summary>
    /// Add list item save current position of scroll panel
    /// </summary>
    /// <param name="lst"></param>
    /// <param name="scrollToLast"></param>
    public void AddListData(List<T> lst, bool scrollToLast)
    {
        mLstData.AddRange(lst);

        UpdateScroll();
        CheckToAddLastItem();
        if (scrollToLast == true)
        {
        }
    }
    /// <summary>
    /// recycle all item
    /// </summary>
    public void ResetPool()
    {
        foreach (PoolItem pool in mLstGoPool)
        {
            pool.RecycleItem();
        }
    }
}
/// <summary>
/// A pooled row: while bound, isAvail is false and index names its data row; RecycleItem hides it,
/// sets index to -1 and frees it.
/// </summary>
public class PoolItem
{
    public bool isAvail = false;
    public GameObject go;
    public int index = -1; //item index

    public void RecycleItem()
    {
        index = -1;
        isAvail = true;
        go.SetActive(false);
    }
}
