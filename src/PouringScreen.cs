/*
 * Counts finished bottles down and invokes the named method on another script only when the count
 * reaches exactly zero.
 */
using UnityEngine;

public class PouringScreen : MonoBehaviour
{
	public enum PouringType
	{
		Tilt ,Touch
	}

	public int numberOfBottlesLeft;
	public MonoBehaviour scriptToCallWhenFinished;
	public string methodToCallWhenFinished;

	internal void OnPouringDone()
	{
		numberOfBottlesLeft--;
		if(numberOfBottlesLeft == 0 && scriptToCallWhenFinished!=null)
		{
			scriptToCallWhenFinished.Invoke(methodToCallWhenFinished,0);
		}
	}
}
