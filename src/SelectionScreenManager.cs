using UnityEngine;

/// <summary>
/// Holds no behaviour; it only marks the selection screen object.
/// </summary>
public class SelectionScreenManager : MonoBehaviour    
{
    // Use this for initialization
	void Start () 
    {

    }
}
