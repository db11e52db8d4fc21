/*
 * Rolling-out screen. While the dragged pin is moving inside the rectangle between topLeft and
 * bottomRight, FixedUpdate shrinks and fades the dough ball, widens the flat splat and loops the
 * rolling sound. When the dough's x scale reaches 0.2, the screen finishes once, guarded by
 * isFinished. Clicking the tool swaps in the animated pin, a fixed speed and its own sound.
 */
using UnityEngine;

public class PMScreen2Manager : MonoBehaviour 
{
    public GameObject Dough;
    public GameObject doughSplat;
    public GameObject rollingPin;
    public Transform topLeft;
    public Transform bottomRight;
    public float rollingSpeed;
    public MakeObjectDraggable rollingPinDraggableScript;
    public GameObject woodenPinImage;
    public PackedSprite superPinImage;
    public AudioSource rollingPinSound;
    public AudioSource advancedRollingPinSound;

    Color doughColor;
    float alpha = 0.5f;
    bool isFinished;
	
	void Start () 
    {
        Dough.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.doughs[PizzaMakerManagerScript.instance.selectedDoughIndex];
        doughSplat.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.flattenedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];	    
        doughColor = Dough.GetComponent<Renderer>().material.GetColor("_TintColor");
        woodenPinImage.SetActive(true);
        superPinImage.gameObject.SetActive(false);
	}

	void FixedUpdate ()
    {
        if (isFinished)
            return;
        if (IsInsideRollingArea(rollingPin.transform) && rollingPinDraggableScript.isMoving)
        {
            // Each step shrinks every axis by deltaTime × rollingSpeed × 5 and grows the splat at
            // the same rate, but at half that on y. With the tool's speed of 0.5 and a 0.02 s
            // step, that is 0.05 per step, so a dough starting at scale 1 needs 16 moving steps to
            // reach 0.2.
            Dough.transform.localScale -= new Vector3(Time.deltaTime * rollingSpeed * 5, Time.deltaTime * rollingSpeed * 5,Time.deltaTime * rollingSpeed * 5);
            doughSplat.transform.localScale += new Vector3(Time.deltaTime * rollingSpeed * 5, Time.deltaTime * rollingSpeed * 2.5f, Time.deltaTime * rollingSpeed * 5);
            // Alpha falls at a tenth of the scale rate and can go below zero; the material clamps
            // the visible result.
            alpha -= Time.deltaTime * rollingSpeed / 2;
            Dough.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(doughColor.r, doughColor.g, doughColor.b, alpha));
            if (rollingPinSound && !rollingPinSound.isPlaying)
                rollingPinSound.Play();
        }
        else if (rollingPinSound && rollingPinSound.isPlaying)
            rollingPinSound.Stop();        

        if (Dough.transform.localScale.x <= 0.2f)
        {
            isFinished = true;
            Dough.SetActive(false);
            if (rollingPinSound && rollingPinSound.isPlaying)
                rollingPinSound.Stop();
            OnScreenDone();
        }
    }

    /// <summary>
    /// Strict bounds: topLeft gives the minimum x and maximum y, and bottomRight the maximum x and
    /// minimum y, so a pin exactly on an edge counts as outside.
    /// </summary>
    bool IsInsideRollingArea(Transform go)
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

    void OnToolClicked()
    {
        woodenPinImage.SetActive(false);
        superPinImage.gameObject.SetActive(true);
        rollingSpeed = 0.5f;
        // From here on, the play and stop calls in FixedUpdate act on this source.
        rollingPinSound = advancedRollingPinSound;
        ToolsManager.instance.HideTool();
    }

    void PlayToolAnimation()
    {
        superPinImage.DoAnim(0);
    }

    void StopToolAnimation()
    {
        superPinImage.StopAnim();
    }

    internal void OnScreenDone()
    {        
        ToolsManager.instance.HideTool();
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
