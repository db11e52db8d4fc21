using UnityEngine;

/// <summary>
/// Connects a tool's mouse callbacks to this component and switches the mixing screen from the
/// spoon to the tool.
/// </summary>
public class MixingScript : MonoBehaviour 
{

    public IngredientMixingScreen ingredientMixScript;
    public GameObject spoonImage;
    public GameObject toolImage;
    public PackedSprite toolAnimation;
    public MouseEventCallBack toolMouseEventScript;
    public AudioSource toolSound;
	// Use this for initialization
	void Start () 
    {
        // Registers this script as the receiver for the tool's mouse-down and mouse-up callbacks.
        toolMouseEventScript.scriptToInvokeOnMouseDown = this;
        toolMouseEventScript.scriptToInvokeOnMouseUp = this;
	}

    public void SetTool()
    {
        ingredientMixScript.mixingSound = toolSound;
        // The speed is doubled on each call, so calling SetTool twice quadruples the original
        // speed.
        ingredientMixScript.mixingSpeed = ingredientMixScript.mixingSpeed * 2;
        spoonImage.SetActive(false);
        toolImage.SetActive(true);
        ToolsManager.instance.HideTool();
    }

    public void PlayToolAnimation()
    {
        toolAnimation.PlayAnim(0);
    }

    public void StopToolAnimation()
    {
        toolAnimation.StopAnim();
    }
}
