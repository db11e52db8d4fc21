/*
 * Draggable stick coated on release. When it is let go inside the rectangle between topLeft and
 * bottomRight, StartCoatingRoutine keeps it from returning, turns on its RandomSpaceMovement and
 * fades its tint alpha to zero with a looping sound. It then moves the stick to finalPos,
 * stretches the tick image in and invokes methodToCallWhenDone on scriptToCallWhenDone one second
 * later. Reset undoes all of this for another try.
 */
using UnityEngine;
using System.Collections;

public class StickDipScript : MonoBehaviour 
{
    public GameObject correctImage;
    public Transform topLeft;
    public Transform bottomRight;
    public Transform finalPos;
    public MonoBehaviour scriptToCallWhenDone;
    public string methodToCallWhenDone;
    public AudioSource audioSFX;

    Vector3 initialPosition;
    float factor;
	
	void Start () 
    {
        initialPosition = transform.position;
        correctImage.transform.localScale = Vector3.zero;
        GetComponent<RandomSpaceMovement>().startMovemement = false;
	}

    internal void Reset()
    {
        StopAllCoroutines();
        scriptToCallWhenDone.CancelInvoke(methodToCallWhenDone);
        // With no arguments, iTween.Stop halts every tween in the scene, not only this stick's.
        iTween.Stop();
        GetComponent<Collider>().enabled = true;
        transform.position = initialPosition;        
        correctImage.transform.localScale = Vector3.zero;
        GetComponent<RandomSpaceMovement>().startMovemement = false;
        // Without this reset, the fade loop would be skipped on the next attempt.
        factor = 0;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        Color col = GetComponent<Renderer>().material.GetColor("_TintColor");
        GetComponent<Renderer>().material.SetColor("_TintColor", new Color(col.r, col.g, col.b, 1));
        if (audioSFX && audioSFX.isPlaying)
            audioSFX.Stop();
    }

    void OnMouseUp()
    {
        if (IsInsideMixingArea(transform))
        {
            // Stops the drag script from returning the stick, and the disabled collider blocks
            // further mouse drags during coating.
            GetComponent<MakeObjectDraggable>().moveToInitialPos = false;
            GetComponent<Collider>().enabled = false;
            GetComponent<RandomSpaceMovement>().startMovemement = true;
            StartCoroutine(StartCoatingRoutine());
        }
    }

    IEnumerator StartCoatingRoutine()
    {
        Color col = GetComponent<Renderer>().material.GetColor("_TintColor");
        // factor grows by one frame's deltaTime per pass while each pass waits at least 0.03 s. At
        // 60 fps a pass spans about two frames, so the fade takes roughly two seconds and ends
        // with alpha just below zero.
        while (factor <= 1)
        {
            factor += Time.deltaTime;
            col.a = 1 - factor;           
            GetComponent<Renderer>().material.SetColor("_TintColor", col);
            if (audioSFX && !audioSFX.isPlaying)
                audioSFX.Play();
            yield return new WaitForSeconds(0.03f);
        }
        if (audioSFX && audioSFX.isPlaying)
            audioSFX.Stop();
        yield return new WaitForSeconds(0.2f);
        AudioManager.Play("tempSound");
        GetComponent<RandomSpaceMovement>().startMovemement = false;
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, finalPos.position, 0.5f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        yield return new WaitForSeconds(1f);
        iTween.ScaleTo(correctImage, new Vector3(2, 0.3f, 1), 1);
        scriptToCallWhenDone.Invoke(methodToCallWhenDone, 1f);
    }

    bool IsInsideMixingArea(Transform go)
    {
        if (go.position.x > topLeft.position.x)
        {
            if (go.position.x < bottomRight.position.x)
            {
                if (go.position.y < topLeft.position.y)
                {
                    if (go.position.y > bottomRight.position.y)
                        return true;
                }
            }
        }
        return false;
    }
}
