using UnityEngine;

/// <summary>
/// Shows a paid tool button and sends a click on it to a method named by the current screen. Awake
/// publishes the static instance. Start fills in the cost label and then hides the object.
/// ToolClicked either opens the coin store or spends Variables.superMixerAmount coins and invokes
/// methodToInvoke on scriptToInvoke.
/// </summary>
public class ToolsManager : MonoBehaviour 
{
	public UISprite toolSprite;
	public static ToolsManager instance;
	public string methodToInvoke;
	public MonoBehaviour scriptToInvoke;
	
	private UILabel toolCostLabel;
	// Use this for initialization
	void Awake () 
	{
		instance=this;
	}
	void Start () 
	{
	
		// The object is activated for a moment so the label can be found among its children, then
		// hidden until ShowTool is called.
		gameObject.SetActive(true);
		toolCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if(toolCostLabel!=null)
		toolCostLabel.text = Variables.superMixerAmount.ToString();
		gameObject.SetActive(false);
	}
	
	public void ResetCoin () 
	{
			Variables.superMixerAmount = 0;
			toolCostLabel = gameObject.GetComponentInChildren<UILabel>();
			if(toolCostLabel!=null)
				toolCostLabel.text = Variables.superMixerAmount.ToString();
	}

    public void ShowTool(string toolName)
    {
		// The name "none" hides the tool instead of looking up a sprite.
		if(toolName=="none")
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			toolSprite.spriteName=toolName;
		}
    }
	public void ToolClicked(){
		AudioManager.Play("buttons");
		if(Game.NumCoins<Variables.superMixerAmount){
			GamePlayCommonGUI.instance.ShowCoinStore();
			return;
		}
		GamePlayCommonGUI.instance.ConsumeCoins(Variables.superMixerAmount);
		// The named method is called on whichever script the current screen registered.
		scriptToInvoke.Invoke(methodToInvoke,0);
	}
	public void HideTool()
	{
		gameObject.SetActive(false);
	}
}
