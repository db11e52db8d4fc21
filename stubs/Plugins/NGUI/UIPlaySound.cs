// Stand-in for NGUI's UIPlaySound (plug-in not in the repo): the click sound of a button; holds clip and volume, makes no sound.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
}
