/*
 * Lays out a grid of booth tiles inside the scroll view. PopulateItems destroys the previous
 * tiles, then walks rows and then columns and instantiates the prefab at an offset from
 * firstItemPos, skipping every slot from totalNoOfItems on.
 */
using UnityEngine;
using System.Collections;

public class BoothItemGeneration : MonoBehaviour
{

	public GameObject itemPrefab;
	public bool  autoPopulate ;
    public int noOfColumns = 3;
    public int noOfRows = 4;
	public int totalNoOfItems;
    public float xGap = 100;
    public float yGap = 100;
	public Transform firstItemPos;
	public SpringPanel springPanelScript;
	public  UIScrollView scrollView;

	public  ArrayList items;
	Vector3 startingPos;
	void Start () {
		items = new ArrayList ();
		startingPos = firstItemPos.localPosition;
		if(autoPopulate)
			PopulateItems(itemPrefab, noOfColumns, noOfRows);
			
	}
	
	public void PopulateItems (GameObject _itemPrefab, int columnCount, int rowCount) {
		ClearCurrentItems ();
		itemPrefab = _itemPrefab;
		noOfColumns = columnCount;
		noOfRows = rowCount;
		int itemIndex = 0;
		for(int currentYPoint = 0; currentYPoint < noOfRows; currentYPoint ++)
		{
			for(int currentXPoint = 0; currentXPoint < noOfColumns; currentXPoint ++)
			{
				AddItem(currentXPoint, currentYPoint, itemIndex);
			    itemIndex ++;
			}
		}
	}
    
    /// <summary>
    /// Positions move right by xGap per column and down by yGap per row. With gaps of 100, column 2
    /// of row 1 sits at startingPos + (200, -100, 0). A slot whose index is at or beyond
    /// totalNoOfItems is skipped, so a 3x4 grid with 10 items leaves the last two slots empty.
    /// </summary>
    void AddItem (int x, int y, int index)
    {
		if (index >= totalNoOfItems)
			return;
		Vector3 pos =  startingPos + new Vector3(x*xGap, -y*yGap, 0);
		GameObject item= NGUITools.AddChild(scrollView.gameObject, itemPrefab);
		item.transform.localPosition = pos;
        items.Add(item);
    }
    
	void ClearCurrentItems()
	{
		for (int i =0; i<items.Count; i++)
		{
			Destroy((GameObject)items[i]);
		}
		items.Clear();
	}

}
