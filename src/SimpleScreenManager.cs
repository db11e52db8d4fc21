using UnityEngine;

/// <summary>
/// Sets up a gameplay step on the shared GUI and tool bar, then tears them down when the step ends.
/// Start shows the instruction and enables the next and skip buttons after one second. It can also
/// show a tool and register a callback for it. OnScreenDone hides the tool and buttons before it
/// reports completion with showElation.
/// </summary>
public class SimpleScreenManager : MonoBehaviour    
{
	public bool showElation;
	public bool showTool;
    public bool showNextButton;
    public bool showSkipButton;
	public string toolname="Mixer_Icon";
	public string instruction="Mix Ingredients";
	public string toolMethodToCall;
	public MonoBehaviour scriptToInvokeOnToolSelect;
    // Use this for initialization
	void Start () 
    {
            GamePlayCommonGUI.instance.ShowInstruction(instruction);
            if (showNextButton)
                GamePlayCommonGUI.instance.Invoke("EnableNextButton", 1f);

            if (showSkipButton)
                GamePlayCommonGUI.instance.Invoke("EnableSkipButton", 1f);

            if (showTool)
            {
                ToolsManager.instance.ShowTool(toolname);
                if (scriptToInvokeOnToolSelect != null)
                {
                    // The target is replaced only when a script is given, so otherwise the
                    // registration left by an earlier screen stays in place.
                    ToolsManager.instance.scriptToInvoke = scriptToInvokeOnToolSelect;
                    ToolsManager.instance.methodToInvoke = toolMethodToCall;
                }
            }
    }

    public void OnScreenDone()
    {
		if(showTool) 
            ToolsManager.instance.HideTool();
        if(GamePlayCommonGUI.instance.mysteryButton.activeSelf)
            GamePlayCommonGUI.instance.mysteryButton.SetActive(false);
		
		if(SelectionScreenScript.instance.selectionButton.activeSelf)
            SelectionScreenScript.instance.selectionButton.SetActive(false);
		
        // This is called last, after the tool and buttons for this step have been hidden.
        GamePlayCommonGUI.instance.OnScreenDone(showElation);
    }

}
