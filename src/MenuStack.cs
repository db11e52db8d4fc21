/*
 * Keeps a lazily created popup stack that persists across scenes and also handles Escape, which is
 * the back key on Android. PushPopup clones a popup prefab under the Root-tagged object, pushes
 * its Popup component and removes it again when that popup's OnClose fires. Escape or GoBack
 * dismisses the top popup. With no popups open it goes back from the booth screen, asks to quit on
 * the main screen, or loads the Main Menu from any other scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class MenuStack : MonoBehaviour
{
	private const string OriginLevelName = "Main Menu";
	private static MenuStack _instance;

	/// <summary>
	/// Set once the object is destroyed, so calls that arrive during shutdown get null instead of
	/// creating a new stack.
	/// </summary>
	private static bool _shuttingDown = false;

	private List<Popup> _popupStack = new List<Popup>();

	public static bool HasPopups
	{
		get
		{
			return Instance._popupStack.Count > 0;
		}
	}

	private static MenuStack Instance
	{
		get
		{
			// Creates the object on first access, so HasPopups and PushPopup work without a
			// MenuStack placed in a scene.
			if (!_shuttingDown && _instance == null)
			{
				var menuStackObject = new GameObject("MenuStack");
				_instance = menuStackObject.AddComponent<MenuStack>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		_shuttingDown = true;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Pop();
		}
	}

	private void Pop()
	{
		if (_popupStack.Count > 0)
		{
			var top = Instance._popupStack[Instance._popupStack.Count - 1];
			top.Dismiss();
			// Remove checks Contains first, so a second removal through the OnClose listener does
			// nothing.
			Instance._popupStack.Remove(top);
			
		}
		else
		{
			if (Application.loadedLevelName == OriginLevelName)
			{
				if(MainMenuScreenHandler.instance != null)
				{
                    if(BoothSelectionScreen.instance.gameObject.activeSelf)
                    {
                        BoothSelectionScreen.instance.BackButtonClicked();                        
                    }
                    else if (MainMenuScreenHandler.instance.mainScreenScript.gameObject.activeSelf)
                    {
                        NativeAlertManager.instance.ShowAlertWindowWithButtons("Alert", "Do you really want to quit?", "No", "Yes", "Yes", "QuitApplication", this);
                    }
                }
                else
                {
					throw new ApplicationException("MainMenuScreenHandler not set.");
				}
			}
			else
			{
				Application.LoadLevel(OriginLevelName);
			}
		}	
	}

	void Remove(Popup popup)
	{
		if (Instance._popupStack.Contains(popup))
		{
			Instance._popupStack.Remove(popup);
		}
	}

    void QuitApplication()
    {
        Application.Quit();
    }

	public static T PushPopup<T>(string prefabName) where T : Popup
	{
		if (_shuttingDown || Instance == null)
			return null;

		var popupPrefab = Resources.Load(prefabName) as GameObject;
		if (popupPrefab != null)
		{
			return PushPopup<T>(popupPrefab);
		}
		return null;
	}

	public static T PushPopup<T>(GameObject prefab) where T : Popup
	{
		if (_shuttingDown || Instance == null)
			return null;

		if (prefab != null)
		{
			var popup = prefab.GetComponent<T>();
			if (popup != null)
			{
				if (TTCommon.Instance != null) TTCommon.Instance.SetupCameras();
				// NGUITools.AddChild clones the prefab under Root; the component is then read from
				// the clone, not from the prefab.
				var popupObj = NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), prefab);
				popup = popupObj.GetComponent<T>();
				Instance._popupStack.Add(popup);
				popup.OnClose.AddListener(() => Instance.Remove(popup));				
				return popup;
			}
			Debug.LogError("No " + typeof(T) + " component attached to popup prefab.");
		}
		return null;
	}

	public static void GoBack()
	{
		if (_shuttingDown || Instance == null)
			return;
		Instance.Pop();
	}
}
