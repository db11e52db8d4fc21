// Stand-in for NGUI's UIButton (plug-in not in the repo): on the OnClick message (sent by the host) runs its onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}
