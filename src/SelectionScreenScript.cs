/*
 * Slides an NGUI scroll list on and off the screen for the steps that use it. A step fills it
 * through PopulateScrollListWithItem, which sets the scroll direction, header, buttons and items,
 * and then brings the list forward after 0.6 s. isShown records whether the list is out. Other
 * scripts read it, and the top tab, the close button and Escape all toggle or close it. An item
 * click calls a registered listener's method by name.
 */
using UnityEngine;

public class SelectionScreenScript : MonoBehaviour
{
	public static SelectionScreenScript instance;
	
	public bool isShown = false;
	
	public GameObject bg;
	public GameObject selectionButton;
	public GameObject closeButton;	
	public GameObject touchCollider;
	
	public string methodToCallOnItemClicked;
	public UIScrollView scrollView;
	public UITexture selectionGFX;
	public UILabel selectionText;
	public PopulateItemsInScrollView itemPopulationScript;
	public TweenPosition tweenPosition;
	public MonoBehaviour scriptToInvokeWhenItemClicked;

	void Awake ()
	{
		instance = this;
		// The top tab stays hidden until a step asks for it.
		selectionButton.SetActive(false);
	}
	
	void Start ()
	{
		// Found by name, so the scene needs an object called "TouchCollider". It must be active at
		// Start, because Find does not return inactive objects.
		touchCollider = GameObject.Find("TouchCollider");
		touchCollider.SetActive(false); // this is done because we want all items to appear at once (and not break the scroll momentum)
		
		tweenPosition.ResetToBeginning();
	}	
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isShown)
			{
				BringItBack();
			}
		}
	}
	
	void PrepareSelectionScreen(SelectionScreenType type)
	{
		switch(type)
		{
		case SelectionScreenType.Standard:
			// Standard lists scroll vertically, and single-row lists scroll horizontally.
			scrollView.movement = UIScrollView.Movement.Vertical;
			break;
		case SelectionScreenType.SingleRowHorizontal:
			scrollView.movement = UIScrollView.Movement.Horizontal;
			break;
		}
	}
	
	public void PopulateScrollListWithItem(GameObject itemPrefab, int columnCount, int rowCount, bool showClose, 
		bool showSelectionButton, string selectionTextString, Texture2D _selectionGFX = null, bool showBG = true,
		SelectionScreenType type = SelectionScreenType.Standard)
	{
		PrepareSelectionScreen(type);
		
		bg.SetActive(showBG);
		closeButton.SetActive(showClose);
		selectionButton.SetActive(showSelectionButton);
		selectionText.text = selectionTextString; // if there is no text the leave it blank
		selectionGFX.mainTexture = _selectionGFX; // if there is no gfx then leave it black by passing it null
		
		//call the populate items script here passing the reference of the itemPrefab
		itemPopulationScript.PopulateItems(itemPrefab, columnCount, rowCount, type);
		
		// The delay gives the items time to be created before the list slides in.
		Invoke("BringItForward", 0.6f);
	}
	
	public void BringItForward()
	{
		// stops the scroll momentum before it comes forward
		scrollView.ResetPosition();
		scrollView.currentMomentum = Vector3.zero;		

		AudioManager.Play("slectionscreenforward");
		
		// Zeroing the clip offset and the local position together undoes any scroll before the
		// slide.
		scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
		
		// Cancels the pending delayed call in case this was called directly first.
		CancelInvoke("BringItForward");		
		
		touchCollider.SetActive(true);			
		tweenPosition.PlayForward();
		isShown = true;
	}
	
	public void MyButtonClicked()
	{
		AudioManager.Play("buttons");
		
		if(isShown)
			tweenPosition.PlayReverse();
		else
			tweenPosition.PlayForward();
		
		// isShown still holds the old state here. The collider is switched on when opening and off
		// when closing, then the flag flips.
		touchCollider.SetActive(!isShown);
		isShown = !isShown;
	}
	
	public void CloseButtonClicked()
	{
		touchCollider.SetActive(false);	
		AudioManager.Play("buttons");
		BringItBack();
	}
	
	public void BringItBack()
	{
		// The list is returned to its start so the next opening does not show an old scroll
		// offset.
		scrollView.ResetPosition();
		scrollView.currentMomentum = Vector3.zero;		
		AudioManager.Play("slectionscreenforward");
		
		touchCollider.SetActive(false);	
		tweenPosition.PlayReverse();
		isShown = false;
	}
	
	public void ResetToBeginning()
	{
		// Snaps the list to its hidden position with no slide.
		tweenPosition.ResetToBeginning();
		isShown = false;
	}
	
	public void StopPulsatingTopTab()
	{
		selectionButton.GetComponent<TweenScale>().enabled = false;	
	}
	
	public void StartPulsatingTopTab()
	{
		selectionButton.GetComponent<TweenScale>().enabled = true;
	}
	
	public void OnScrollListItemClicked(int index)
	{
		if(scriptToInvokeWhenItemClicked != null)
		{
			// The clicked index is not passed on. The listener reads its own state and is called
			// by method name through Invoke.
			scriptToInvokeWhenItemClicked.Invoke(methodToCallOnItemClicked, 0f);
		}
	}
}
