/*
 * Runs the two-level flavour choice. Ten main colour items are placed on a ring around
 * generatePoint. Choosing one hides the ring and builds a ring of six shades for that colour.
 * Choosing a shade looks up the final colour in SubSodaColorSelectionScript.sodaColors. Both
 * selection scripts call back here by method name, so Start must register this object before any
 * item is clicked. The soda selection button can return from the shades to the main ring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SMScreen3Manager : MonoBehaviour
{
	public int noOfMainColors = 10;
	public int noOfSubColors = 6;
	
	public GameObject mainColorPefab;
	public GameObject subColorPefab;
	public Transform generatePoint;
	public ArrayList mainColorList;
	public ArrayList subColorList;
	public bool isMainColorActive;
	
	public Color choice;

	void Start ()
	{
		// The main ring is what shows first.
		isMainColorActive = true;
		mainColorList = new ArrayList();
		
		MainSodaColorSelectionScript.instance.scriptToInvokeWhenItemChanged = this;
		MainSodaColorSelectionScript.instance.methodToInvoke = "OnMainColorSelectionChanged";
		
		SubSodaColorSelectionScript.instance.scriptToInvokeWhenItemChanged = this;
		SubSodaColorSelectionScript.instance.methodToInvoke = "OnSubColorSelectionChanged";
		
		GenerateMainColors();
		StartCoroutine(WaitToShowInterstitial());
	}

	void GenerateMainColors()
	{
		for (int i = 0; i < noOfMainColors; i++)
		{
			// The angle is spread evenly. With 10 items, item 0 sits at angle 0 and item 5 at π.
			float t = i * Mathf.PI * 2 / noOfMainColors;
			// The offset is subtracted, so item 0 sits 1.7 units to the left of the centre and
			// item 5 to the right. z is forced to 0.
			Vector3 position = new Vector3(generatePoint.position.x, generatePoint.position.y, 0f) - new Vector3(Mathf.Cos(t), Mathf.Sin(t), 0f) * 1.7f;
			
			GameObject itemInstance = Instantiate(mainColorPefab, position, Quaternion.identity) as GameObject;
			itemInstance.transform.parent = generatePoint;
			itemInstance.transform.localScale = new Vector3(1f, 1f, 1f);
			// Called after parenting and scaling so each item sets itself up in its final place.
			itemInstance.GetComponent<MainSodaColorItem>().ApplySettings();
			mainColorList.Add(itemInstance);
		}
	}
	
	/// <summary>
	/// Reused when returning from the shades. The main items are hidden and shown again rather than
	/// rebuilt.
	/// </summary>
	internal void ActiveMainColors()
	{
		isMainColorActive = true;
		
		for(int i = 0; i < mainColorList.Count; i++)
		{
			GameObject itemInstance = (GameObject)mainColorList[i];
			itemInstance.SetActive(true);
		}
	}
	
	internal void DeactiveMainColors()
	{
		isMainColorActive = false;
		
		for(int i = 0; i < mainColorList.Count; i++)
		{
			GameObject itemInstance = (GameObject)mainColorList[i];
			itemInstance.SetActive(false);
		}
	}
	
	internal void OnMainColorSelectionChanged()
	{
		DeactiveMainColors();
		GenerateSubColors();
	}
	
	void GenerateSubColors()
	{
		// Each main colour choice starts a new list, and the shade textures are reloaded for the
		// current main colour before the items are built.
		subColorList = new ArrayList();
		SubSodaColorSelectionScript.instance.InitializeList();
		
		for (int i = 0; i < noOfSubColors; i++)
		{
			float t = i * Mathf.PI * 2 / noOfSubColors;
			// Shades use the same ring layout, with the radius widened to 1.85.
			Vector3 position = new Vector3(generatePoint.position.x, generatePoint.position.y, 0f) - new Vector3(Mathf.Cos(t), Mathf.Sin(t), 0f) * 1.85f;
			
			GameObject itemInstance = Instantiate(subColorPefab, position, Quaternion.identity) as GameObject;
			itemInstance.transform.parent = generatePoint;
			itemInstance.transform.localScale = new Vector3(1f, 1f, 1f);
			itemInstance.GetComponent<SubSodaColorItem>().ApplySettings();
			subColorList.Add(itemInstance);
		}
	}
	
	internal void OnSubColorSelectionChanged()
	{
		// sodaColors is a flat table with 6 shades per main colour. Main 2 with shade 3 gives
		// index 2 × 6 + 3 = 15. SMScreen4Manager and SMScreen6Manager use the same formula.
		int index = MainSodaColorSelectionScript.instance.currentItemIndex * 6 + SubSodaColorSelectionScript.instance.currentItemIndex;
		print("Color index: " + index);
		choice = SubSodaColorSelectionScript.instance.sodaColors[index];
		OnScreenDone();
	}
	
	public void OnSodaSelectionButtonClicked()
	{
		// While the main ring is showing there is nothing to go back from.
		if(isMainColorActive)
			return;
		
		// Shade items are found by tag, so the sub colour prefab must carry the "SubSodaColor"
		// tag.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SubSodaColor");
		
		for(int i = 0; i < objs.Length; i++)
		{
			Destroy(objs[i]);
		}
		
		ActiveMainColors();
	}
	
    private void OnScreenDone()
    {
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
	
	IEnumerator WaitToShowInterstitial()
	{
		yield return new WaitForSeconds(0.5f);
		
		// An interstitial is shown only if the ad service exists and ads have not been unlocked.
		if(TTCommon.Instance != null && Game.noAdsUnlocked != 1)
			TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
	}
}
