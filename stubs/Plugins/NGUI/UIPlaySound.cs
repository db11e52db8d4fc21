// Stand-in for NGUI's UIPlaySound (plug-in not in the repo): the click sound of a button; makes no sound.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
}
