/*
 * Reveals a string on a TextMesh one character at a time, plays an optional sound while it types,
 * and then invokes a named method on a given script. The static Scroll adds a new component to the
 * text's GameObject and passes it the settings. The coroutine then shows longer and longer
 * prefixes, one every letterGap seconds.
 */
using UnityEngine;
using System.Collections;


public class ScrollStringScript : MonoBehaviour
{
	string tempString = string.Empty;
	AudioSource scrollAudio;
	MonoBehaviour scriptToInvoke;
	string methodToInvoke;
	float letterGap;
	float tempScore;
	TextMesh textMesh;
	string completeString;
	void Start()
	{

	}
	internal void ScrollTo (TextMesh text, string _completeString, float gap, AudioSource scrollSound,MonoBehaviour _scriptToInvoke,string _methodToInvoke)
	{
		scriptToInvoke = _scriptToInvoke;
		methodToInvoke = _methodToInvoke;

		scrollAudio = scrollSound;
			
		textMesh = text;
		completeString = _completeString;
		// On a new component tempString is still empty, so the text starts blank.
		textMesh.text = tempString;
					letterGap = gap;
		StartCoroutine (_ScrollText ());
	}
	IEnumerator _ScrollText()
	{
		if (scrollAudio != null) {
			scrollAudio.Play ();
		}
		for (int i=0; i<completeString.Length; i++) {
			// For "Hi" the text shows "H" and then "Hi", with a wait of letterGap seconds after
			// each.
			tempString = completeString.Substring (0, i+1);
			textMesh.text = tempString;
			yield return new WaitForSeconds (letterGap);

		}

		if (scrollAudio != null) {
			scrollAudio.Stop ();
		}
		// Runs only after the last letter and after the sound stops; an empty string comes
		// straight here.
		scriptToInvoke.Invoke(methodToInvoke,0);
	}
	public static void Scroll (TextMesh text,string completeString,float gap,AudioSource scrollSound,MonoBehaviour scriptToInvoke,string methodToInvoke)
	{
		text.gameObject.AddComponent<ScrollStringScript> ();
		text.GetComponent<ScrollStringScript> ().ScrollTo (text, completeString, gap, scrollSound,scriptToInvoke,methodToInvoke);
	}
}
