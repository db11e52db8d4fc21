using UnityEngine;

/// <summary>
/// Plays the assigned clip on click and adds an AudioSource the first time one is needed. It does
/// nothing if no clip is set.
/// </summary>
public class SoundOnMouseDown : MonoBehaviour 
{
    public AudioClip clip;

	// Use this for initialization
	void Start () 
	{
	
	}
	private void OnMouseDown()
    {
        if (!clip) return;
        if (GetComponent<AudioSource>() == null) 
        {
            gameObject.AddComponent<AudioSource>();
        }
        GetComponent<AudioSource>().clip=clip;
        GetComponent<AudioSource>().Play();
    }
}
