// Stand-in for NGUI's UIToggle (plug-in not in the repo): an on/off checkbox; a change of value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}
