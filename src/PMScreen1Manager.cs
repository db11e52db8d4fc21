/*
 * Dough selection screen. Start copies each dough texture onto its renderer, and Update shows a
 * tutorial hand after three idle seconds. Each OnDoughNSelected handler scales its dough in from
 * slightly below the manager's own scale. It then calls OnDoughSelected, which grows the picked
 * dough in, stores its index on the shared pizza manager and ends the screen one second later. The
 * isTweenActive flag, which EnableTween clears after one second, drops further picks while one is
 * animating.
 */
using UnityEngine;
using System.Collections;

public class PMScreen1Manager : MonoBehaviour 
{
    public Renderer[] doughs;
    public GameObject selectedDough;
    bool tutorialHandUp;
    float timer = 3;
    bool isTweenActive;

	void Start () 
    {
	    // The loop bound comes from doughs, so the pizza manager must hold at least as many dough
	    // textures.
	    for(int i = 0; i < doughs.Length; i++)
        {
            doughs[i].material.mainTexture = PizzaMakerManagerScript.instance.doughs[i];
        }

        iTween.Defaults.easeType = iTween.EaseType.spring;

        selectedDough.SetActive(false);
	}
	
	void Update ()
    {
        // anyKeyDown is true only in the frame a press starts, so each press resets the countdown
        // to 3 s; once the hand is up, the timer is simply held at 3.
        if (!Input.anyKeyDown && !tutorialHandUp)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                tutorialHandUp = true;
                GamePlayCommonGUI.instance.tutorialHand.SetActive(true);
            }
        }
        else
            timer = 3;
    }

    void OnDoughSelected(int itemIndex)
    {        
        GamePlayCommonGUI.instance.tutorialHand.SetActive(false);
        if (isTweenActive)
            return;
        selectedDough.SetActive(true);
        selectedDough.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.doughs[itemIndex];
        iTween.ScaleFrom(selectedDough, Vector3.zero, 1);
        PizzaMakerManagerScript.instance.selectedDoughIndex = itemIndex;
        AudioManager.Play("toolpicked");
        StartCoroutine(EnableTween());
        Invoke("OnScreenDone", 1);
    }

    void OnDough1Selected()
    {
        if (isTweenActive)
            return;
        iTween.ScaleFrom(doughs[0].gameObject, transform.localScale - new Vector3(0.1f, 0.1f, 0f), 0.25f);
        OnDoughSelected(0);
        // Set after OnDoughSelected, because that method itself returns early when the flag is
        // already true.
        isTweenActive = true;
    }

    void OnDough2Selected()
    {
        if (isTweenActive)
            return;
        iTween.ScaleFrom(doughs[1].gameObject, transform.localScale - new Vector3(0.1f, 0.1f, 0f), 0.25f);
        OnDoughSelected(1);
        isTweenActive = true;
    }

    void OnDough3Selected()
    {
        if (isTweenActive)
            return;
        iTween.ScaleFrom(doughs[2].gameObject, transform.localScale - new Vector3(0.1f, 0.1f, 0f), 0.25f);
        OnDoughSelected(2);
        isTweenActive = true;
    }

    IEnumerator EnableTween()
    {
        yield return new WaitForSeconds(1f);
        isTweenActive = false;
    }    

    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.tutorialHand.SetActive(false);
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
