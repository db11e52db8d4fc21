/*
 * Static helpers: an XY rectangle containment test and two random pickers that retry up to 100
 * draws to avoid a given value. The empty Start does nothing.
 */
using UnityEngine;
using Prime31;

public class MakerUtility : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	internal static bool IsInsideDroppableArea(Transform go, Vector3 topLeft, Vector3 bottomRight)
	{
		if(go.position.x > topLeft.x)
		{
			if(go.position.x < bottomRight.x)
			{
				if(go.position.y < topLeft.y)
				{
					if(go.position.y > bottomRight.y)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Random.Range with ints excludes max. If all 100 draws hit the exception (e.g. min 0, max 1,
	/// exception 0), max is returned, a value outside the drawn range.
	/// </summary>
	internal static int GetRandomNumberExcept(int exception,int min, int max)
	{
		int next = max;
		for(int i=0;i<100;i++)
		{
			next = Random.Range(min,max);
			if(next != exception)
			{
				break;
			}
		}
		if(next == exception)
			return max;
		return next;
	}

	internal static Color GetRandomColorExcept(Color exception,Color[] allColors)
	{
		Color randomColor = allColors[allColors.Length-1];
		for(int i=0;i<100;i++)
		{
			// Only indexes from 3 up are drawn; the first three colours are never picked, and the
			// last one is the fallback.
			randomColor = allColors[Random.Range(3,allColors.Length)];
			if(randomColor != exception)
			{
				break;
			}
		}
		if(randomColor == exception)
			return allColors[allColors.Length-1];
		return randomColor;
	}
}
