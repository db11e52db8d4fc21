/*
 * Sets up a gelato step. The cream renderers take the chosen colour and the cone takes the chosen
 * texture from GelatoMakerMangerScript. The machine model is then picked by whether the screen 7
 * or screen 8 manager left its super machine flag set. Clicking the tool swaps the normal spoon
 * for the super spoon. Finishing hides both spoons' parents and the tool, then reports completion
 * without an elation.
 */
using UnityEngine;
using System.Collections;

public class GMScreen10Manager : MonoBehaviour {
	public Renderer[] icecreamRenderers;
	
	Color icecreamColor;
	
	public Renderer cone;
    public GameObject spoon;
    public GameObject superSpoon; 

    public GameObject normalMachine;
    public GameObject supermachine;
	// Use this for initialization
	void Start () {

        superSpoon.SetActive(false); 
		icecreamColor = GelatoMakerMangerScript.instance.currentSelectedColor;
		cone.material.mainTexture = GelatoMakerMangerScript.instance.currentConeTexture;
		for(int i = 0; i < icecreamRenderers.Length; i++)
		{
			icecreamRenderers[i].material.color = icecreamColor;
		}

		StartCoroutine(SetTool());
	}

	IEnumerator SetTool()
	{
		// The static flags of the screen 7 and 8 managers are read after this short delay rather
		// than directly in Start.
		yield return new WaitForSeconds(0.01f);
		if(GMScreen7Manager.isSuperMachineActive || GMScreen8Manager.isSuperMachineActive)
		{
			supermachine.SetActive(true);
			normalMachine.SetActive(false);
		}
		else
		{
			supermachine.SetActive(false);
			normalMachine.SetActive(true);
		}
	}

    void OnToolClicked()
    {
        ToolsManager.instance.HideTool();
        superSpoon.SetActive(true);
        spoon.SetActive(false);
    }
	
	void OnScreenDone () {
        spoon.transform.parent.gameObject.SetActive(false);
        superSpoon.transform.parent.gameObject.SetActive(false);
        ToolsManager.instance.HideTool();
        GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
