/*
 * Fills an NGUI grid with noOfRows × noOfColumns copies of a prefab half a second after Start.
 * Each copy is wired to the shared scroll view so that dragging it scrolls the list. The grid is
 * laid out once, after every item has been added.
 */
using UnityEngine;
using System.Collections;

public class MyDragDropSelectionItemsScript : MonoBehaviour
{
	public static MyDragDropSelectionItemsScript instance;
	
	public int noOfColumns = 12;
	public int noOfRows = 1;
	public GameObject itemPrefab;
	public UIScrollView scrollView;
	public UIGrid grid;
	public Transform firstItemPos;
	public float xGap = 100f;
	public float yGap = 100f;
	
	Vector3 startingPos;	
	ArrayList items;
	
	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		items = new ArrayList();
		startingPos = firstItemPos.localPosition;
		// The delay lets other components finish their Start before the grid is filled.
		Invoke("PopulateItems", 0.5f);
	}
	
	void PopulateItems()
	{
		int starterIndex = 0;
		
		for(int i = 0; i < noOfRows; i++)
		{
			for(int k = 0; k < noOfColumns; k++)
			{
				AddItem(k, i, starterIndex);
				// Indices run row by row. With 12 columns, row 1, column 0 gets index 12.
				starterIndex++;
			}
		}
		
		// Called once after every child exists, so the layout covers all items.
		grid.Reposition();
	}
	
	void AddItem(int x, int y, int index)
	{
		GameObject itemInstance = NGUITools.AddChild(grid.gameObject, itemPrefab);
		// The prefab must carry a UIDragScrollView, or this line throws.
		itemInstance.GetComponent<UIDragScrollView>().scrollView = scrollView;
		
		// The zero-padded names ("000_Item", "001_Item", …) sort as text in creation order, for up
		// to 1000 items.
		itemInstance.name = index.ToString("000") + "_Item";
		items.Add(itemInstance);
	}
}
