/*
 * Shows native Android alerts, and for two-button alerts it runs a named method when the chosen
 * button is pressed. The pending action lives in static fields, so only one can wait at a time and
 * a new two-button alert replaces it.
 */
using UnityEngine;
using Prime31;

public class NativeAlertManager : MonoBehaviour {
	
	public static NativeAlertManager instance;
	public static string actionButtonName = "none";
	public static MonoBehaviour _scriptWithFunction = null;
	public static string _functionToInvoke = string.Empty;
	
	void Start()
	{
		NativeAlertManager.instance = this;
		
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	private void OnAlertButtonClicked(string buttonString)
	{
		// A match calls the method by name a quarter second later; any click, matching or not,
		// clears the pending action.
		if(_scriptWithFunction != null)
		{
			if(buttonString == actionButtonName )
				_scriptWithFunction.Invoke(_functionToInvoke,0.25f);
		}

		actionButtonName = "none";
		_scriptWithFunction = null;
		_functionToInvoke = string.Empty;
	}
	
	public void ShowAlertWindowWithButtons(string title, string message,string button1,string button2,
	                                       string actionButton,string funtionToInvoke,MonoBehaviour scriptWithFuntion)
	{
		NativeAlertManager.actionButtonName = actionButton;
		NativeAlertManager._scriptWithFunction = scriptWithFuntion;
		NativeAlertManager._functionToInvoke = funtionToInvoke;
		
		print("Reached NAM : with "+title +" =="+message+"=="+button1+"=="+button2);
		EtceteraAndroid.showAlert( title, message,button1,button2);

	}

	/// <summary>
	/// Sets no action, so a click on this alert only clears whatever was pending.
	/// </summary>
	public void ShowAlertWindowWithButton(string title, string message, string button1)
	{
		EtceteraAndroid.showAlert (title, message, button1);
	}
}
