/*
 * Fills an NGUI scroll view with a grid of prefab copies, destroying the items from the previous
 * call first. Items start at a marker position and step right by an X gap per column and down by
 * defaultYGap per row. The start marker and X gap depend on the screen type.
 */
using UnityEngine;
using System.Collections;

public class PopulateItemsInScrollView : MonoBehaviour
{
	public Transform firstItemPos;
	public Transform firstItemPosCenter;
	public UIScrollView scrollView;
	public float defaultXGap = 170f;
	public float defaultYGap = 180f;
	
	private GameObject itemPrefab;
	private float currentXGap;
	
	private int noOfColumns;
	private int noOfRows;
	internal Vector3 startingPos;
	
	ArrayList items;
	// Use this for initialization
	void Start ()
	{
		// items is created here, so Start must run before PopulateItems.
		items = new ArrayList();
		startingPos = firstItemPos.localPosition;
	}
	
	public void PopulateItems(GameObject _itemPrefab, int columnCount, int rowCount, SelectionScreenType type)
	{
		// For any other type, startingPos and currentXGap keep their earlier values.
		if(type == SelectionScreenType.Normal)
		{
			startingPos = firstItemPos.localPosition;
			currentXGap = defaultXGap;
		}
		else if(type == SelectionScreenType.SingleRowHorizontal)
		{
			startingPos = firstItemPosCenter.localPosition;
			currentXGap = 350.0f;
		}
		ClearCurrentItems();
		itemPrefab=_itemPrefab;
		noOfColumns=columnCount;
		noOfRows = rowCount;
		int count=0;
		for(int y=0;y<noOfRows;y++)
		{
			for(int x=0;x<noOfColumns;x++)
			{
				AddItem(x,y,count);
				count++;
			}
		}
	}
	
	void AddItem(int x,int y,int index)
	{
		// Example: Normal layout, x=2 and y=1 gives startingPos + (340, -180, 0).
		Vector3 posToGo = startingPos + new Vector3(x*currentXGap,-y*defaultYGap,0);
		GameObject soul = NGUITools.AddChild(scrollView.gameObject,itemPrefab);
		
		// The prefab must carry a UIDragScrollView; linking it lets a drag on an item scroll the
		// view.
		soul.GetComponent<UIDragScrollView>().scrollView = scrollView;
		soul.transform.localPosition =posToGo;
		items.Add(soul);
	}
	
	void ClearCurrentItems()
	{
		for(int i=0;i<items.Count;i++)
		{
			Destroy((GameObject)items[i]);
		}
		items.Clear();
	}
}
