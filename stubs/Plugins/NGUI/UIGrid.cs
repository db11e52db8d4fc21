// Stand-in for NGUI's UIGrid (plug-in not in the repo): Reposition lays the active children out in cells, rows or columns of maxPerLine.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// Child i goes to cell (i % maxPerLine) of line (i / maxPerLine), x to the right and y downward from the grid's origin;
	/// Horizontal fills rows, Vertical fills columns; maxPerLine 0 means one line. Alphabetic orders by name first.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
		}
	}
}
