/*
 * Keeps only as many rows as the scroll view needs and rebinds them as it scrolls. The scroll
 * callback onUpdateItems recycles rows that leave the view at either end, and spawns rows at
 * either end when the subclass asks for more. fIndex and lIndex track the first and last data
 * index in use. Subclasses supply row creation, bounds tests, data binding, placement and hiding.
 * Set items per line first, then call setListData, which resets the view, recycles every row and
 * loads from index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Recycles row objects for a scroll view. T is the row and E is the data entry. Every T must
/// implement weldarel.iSVIPool, because svItemIndex is read through a cast. aItemList holds idle
/// rows, and uItemList holds rows in use, ordered by data index.
/// </summary>
public abstract class SVIPool<T, E> where T: UnityEngine.Object
{
	protected List<T> aItemList = new List<T>();
	protected List<T> uItemList = new List<T>();
	
	protected List<E> dItemList = new List<E>();
	
	protected int lIndex = -1;
	protected int fIndex = 0;

 	protected int itemPerLine = 1;
 	
	protected UnityEngine.GameObject gridGo;
	protected UnityEngine.GameObject sVGo;
	
	protected float VIEW_CEILING;
	protected float VIEW_FLOOR;
	
	protected float GRID_POS;	
	protected float HEIGHT_PADDING = 7;
	
	private bool onUpdate = true;
	
	protected int svListSize;

	protected SVIPool (UnityEngine.GameObject iGo, UnityEngine.GameObject iSv)
	{
		this.gridGo = iGo;
		this.sVGo = iSv;
		
		this.GRID_POS = iGo.transform.localPosition.y;
		
		this.VIEW_CEILING = 0;
		// The floor of the visible area is the scroll view's y minus the panel height, so y 0 and
		// height 400 give -400.
		this.VIEW_FLOOR = iSv.transform.localPosition.y - iSv.GetComponent<UIScrollView>().panel.height; 
		
		this.sVGo.GetComponent<UIScrollView>().mUpdateScrollCallback = onUpdateItems;
	}
	
	public virtual void onUpdateItems()
	{
		if (!this.onUpdate){
			return;
		}
		
		lock(this.uItemList)
		lock(this.aItemList)
		{
			//Out Bottom
			if (this.uItemList.Count > 0 && isOutOfBound( this.uItemList[0], -1 )){
				// Near the end, the first line is kept. With 10 entries, 2 per line and first
				// index 7, 7 + 2 >= 9 returns, and that return skips all loading for this call.
				if (((weldarel.iSVIPool) this.uItemList[0]).svItemIndex + itemPerLine >= (svListSize - 1))return;
				T[] oldItems = new T[itemPerLine];
				for (int i = 0; i < itemPerLine; i++) oldItems[i] = this.uItemList[i];
				
				this.recyclePoolItem( oldItems );	
				this.fIndex+=itemPerLine;
			}
			
			//Out Top
			if (this.uItemList.Count > 0 && isOutOfBound( this.uItemList[this.uItemList.Count - 1], 1 )){
				int	iSize;
				if ( ((weldarel.iSVIPool) this.uItemList[this.uItemList.Count-1]).svItemIndex < dItemList.Count -1 )
				{
					iSize = itemPerLine;
				} else {
					// The last line may be partial: 10 entries at 3 per line give 10 % 3 = 1 row
					// to recycle.
					iSize = this.dItemList.Count % itemPerLine == 0 ? itemPerLine : this.dItemList.Count % itemPerLine;
				}
				
				// This keeps the first line in place; returning here also skips loading for this
				// call.
				if (((weldarel.iSVIPool) this.uItemList[this.uItemList.Count - iSize]).svItemIndex == 0)return;
				
				T[] oldItems = new T[iSize];
				// Copies the trailing rows in their list order, so indexes ascend in oldItems.
				for (int i = 0; i < iSize; i++) oldItems[oldItems.Length - 1 - i] = this.uItemList[this.uItemList.Count - 1 - i];
					
				this.recyclePoolItem (oldItems);	
				this.lIndex-=iSize;
			}
			
			
			if (this.svListSize == 0) return; //not set size for list
			
			//Load bottom
			if( this.uItemList.Count == 0 && this.isRequireItem( -1 )){
				// With no rows in use, loading restarts on the bottom side, which spawns from
				// lIndex + 1.
				this.obtainPoolItem(SpawnItemType.BOTTOM);
			}
			
			if (this.uItemList.Count == 0)return;  //not load items
			
			var fItem = (weldarel.iSVIPool) this.uItemList[0];
			var lItem = (weldarel.iSVIPool) this.uItemList[this.uItemList.Count - 1];
			
			//Load top
			if (fItem.svItemIndex > 0 && this.isRequireItem( 1 )){
				this.obtainPoolItem(SpawnItemType.TOP);
			}
			
			//Load bottom
			if (lItem.svItemIndex < (this.svListSize - 1) && this.isRequireItem( -1 )){
				this.obtainPoolItem(SpawnItemType.BOTTOM);
			}
		}
	}
	
	public virtual void fillItems()
	{
		// Each pass spawns one line of up to itemPerLine rows. It stops when the subclass needs no
		// more, or the used count reaches the smaller of svListSize and the data count.
		while ( this.isRequireItem( -1 ) && this.uItemList.Count < Math.Min(this.svListSize, this.dItemList.Count))
		{
			this.obtainPoolItem(SpawnItemType.BOTTOM);
		}
	}
	
	protected abstract bool isOutOfBound ( T iItem, int iDir);
	protected abstract bool isRequireItem ( int iDir);
	protected abstract T createPoolItem ();
	protected abstract void calculatingItemData( T[] iItems);
	protected abstract void calculatingItemPosition( T[] iItems, SpawnItemType iType );
	protected abstract void disableItem( T[] iItems);
	
	public enum SpawnItemType {NONE, BOTTOM, TOP};
	
	public T[] obtainPoolItem( SpawnItemType  iType)
	{
		int	iSize = 0;
		if (iType == SpawnItemType.TOP) {
			// Spawns at most svItemIndex rows so indexes stay at 0 or above, e.g. top index 1
			// at 3 per line gives 1 row.
			iSize = Math.Min (itemPerLine, ((weldarel.iSVIPool)this.uItemList[0]).svItemIndex);
		} else if (iType == SpawnItemType.BOTTOM) {
			// The data index after the last used row.
			int nextIndex = this.uItemList.Count == 0 ? 0 : ((weldarel.iSVIPool)this.uItemList[this.uItemList.Count - 1]).svItemIndex + 1;
			iSize = Math.Min (itemPerLine, this.dItemList.Count - nextIndex);
		} 
		
		//calculate what is the size for spawning
		T[] iItems = new T[iSize];
		
		for (int i = 0; i < iSize; i++) {
			switch (iType) {
				case SpawnItemType.TOP:
				// Idle rows are taken from the front of aItemList. When they run out, new rows are
				// appended there, so each i picks a distinct row.
				iItems [iItems.Length - 1 - i] = this.aItemList.Count <= i ? initPoolItem (iType) : this.aItemList [i];
					((weldarel.iSVIPool)iItems [iItems.Length - 1 - i]).svItemIndex = this.fIndex -= 1;
					break;
				case SpawnItemType.BOTTOM:
					iItems[i] = this.aItemList.Count <= i ? initPoolItem (iType) : this.aItemList [i];
					((weldarel.iSVIPool)iItems[i]).svItemIndex = this.lIndex += 1;
					break;
			}
		}

		
		// Data and position are set while the new rows are still outside uItemList, so placement
		// sees only the rows already shown.
		this.enabledItem( iType, iItems);
		this.transferItemList (this.aItemList, this.uItemList, iType, iItems);
		
		return iItems;
	}
	
	private T initPoolItem (SpawnItemType iType){
		T iItem = createPoolItem ();
		
		this.aItemList.Add( iItem );
		
		return iItem;
	}
	
	private void recyclePoolItem (params T[] iItems)
	{	
		foreach (T item in iItems) {
			if (this.uItemList.Contains (item)) {
				// Only rows in use are hidden, but every given row is still moved to the idle
				// list.
				this.disableItem (new T[1]{item});
			} else {
				UnityEngine.Debug.Log ("CAN'T RECYCLE THIS ITEM");
			}
		}
		
		this.transferItemList (this.uItemList, this.aItemList, SpawnItemType.NONE, iItems);
	}
	
	
	private void transferItemList ( List<T> sList, List<T> tList, SpawnItemType iType, params T[] iItems)
	{	
		foreach(T item in iItems)
		{
			sList.Remove(item);
		}
		
		if ( iType == SpawnItemType.NONE || iType == SpawnItemType.BOTTOM){
			for(int i = 0; i < iItems.Length; i++) tList.Add ( iItems[i] );
		} else if ( iType == SpawnItemType.TOP){
			// Inserting the reversed array at the front keeps its order. [3,4,5] puts 5, then 4,
			// then 3 at index 0, giving 3, 4, 5 ahead of the old rows.
			iItems = iItems.Reverse().ToArray();
			for(int i = 0; i < iItems.Length; i++) tList.Insert ( 0, iItems[i] );
		}
	}
	
	protected virtual void enabledItem ( SpawnItemType iType, params T[] iItems)
	{		
		calculatingItemData(iItems);
		calculatingItemPosition( iItems, iType );
	}
	
	public void setListSize(int iSize)
	{
		this.svListSize = iSize;
	}
	
	public List<E> getListData()
	{
		return this.dItemList;
	}
	
	public virtual void setListData(List<E> iList)
	{
		this.sVGo.GetComponent<UIScrollView>().ResetPosition();
		lock (this.dItemList) 
		{
			this.dItemList = iList;
			this.svListSize = iList.Count;
			this.recyclePoolItem( uItemList.ToArray() );
			
			// Indexes restart so the next bottom spawn binds entry 0, and the update below reloads
			// from the top.
			this.lIndex = -1;
			this.fIndex = 0;
		}
		
		this.onUpdateItems();
	}
	
	private void recalculatingIndex(){
		for(int i = 0; i < this.uItemList.Count; i++)
		{
			((weldarel.iSVIPool)uItemList[i]).svItemIndex = i;
		}
	}
	
	private void updateUsedItemData()
	{
		foreach(T item in this.uItemList)
		{
			calculatingItemData(new T[1]{item});
		}
	}
	
	public List<T> getUsedList()
	{
		return this.uItemList;
	}
	
	public void resumeUpdateCallback()
	{
		this.onUpdate = true;
	}
	
	public void pauseUpdateCallback()
	{
		// Pausing only skips updates; stopUpdateCallback detaches the callback from the scroll
		// view.
		this.onUpdate = false;
	}
	
	public void stopUpdateCallback(){
		this.sVGo.GetComponent<UIScrollView>().mUpdateScrollCallback = null;
	}
	
	public void removeItem(){
		
	}
	
	public void setItemsPerLine (int iSize){
		this.itemPerLine = iSize;
	}
}
