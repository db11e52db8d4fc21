using UnityEngine;

public class DoNotDistroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object across scene loads. It takes effect in Start, not Awake.
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update () {

	}
}
