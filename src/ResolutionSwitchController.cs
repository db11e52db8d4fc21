/*
 * On Android, points each reference NGUI atlas at an HD or SD replacement prefab loaded from
 * Resources by the atlas's name, choosing by screen height. The work runs as a coroutine that
 * handles one atlas per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ResolutionSwitchController : MonoBehaviour 
{	
	#region Variables
	
		public UIAtlas[] ReferenceAtlases;
		public UIAtlas[] ReferenceFonts;
		private GameObject ReplacementAtlasPrefab;
		private UIAtlas ReplacementAtlas;
		private GameObject ReplacementFont;
		
		public bool disableInEditor = true;
		
		public int HDResolutionCutOff = 960;
	#endregion
	
	#region Events
		void Awake()
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				StartCoroutine(SetReplacementAtlases());
			}
		}
		
	#endregion

	#region Functions
	
		IEnumerator SetReplacementAtlases()
		{
			if (disableInEditor == true && Application.isEditor == true)
			{
				yield break;
			}
			
			int ScreenHeight = Screen.height;
			int ScreenWidth = Screen.width;
			
			foreach (UIAtlas atlas in ReferenceAtlases) 
			{
				ReplacementAtlas = null;
				ReplacementAtlasPrefab = null;
				// Clearing the fields and waiting a frame before unloading keeps this script from
				// holding the previous prefab while unused assets are released.
				yield return null;
				Resources.UnloadUnusedAssets();
				
				string atlasName = atlas.name;
				Debug.Log("<color=blue>Atlas Name: " + atlasName + "</color>");
				
				// Example with the default cut-off of 960: a height of 1080 loads from the HD
				// folder, while a height of exactly 960 goes to SD.
				if( ScreenHeight > HDResolutionCutOff )
				{
					Debug.Log("HD Atlas Name: " + "TEXTURES/HD/" + atlasName);
					ReplacementAtlasPrefab = Resources.Load("TEXTURES/HD/" + atlasName) as GameObject;
				}
							
				else
				{
					Debug.Log("SD Atlas Name: " + "TEXTURES/SD/" + atlasName);
					ReplacementAtlasPrefab = Resources.Load("TEXTURES/SD/" + atlasName) as GameObject;
				}
												
				
				if (ReplacementAtlasPrefab != null) 
				{
					ReplacementAtlas = ReplacementAtlasPrefab.GetComponent<UIAtlas>();
				}
							
				else 
				{
					Debug.LogError("Unable to find Prefab for Atlas: " + atlasName);
				}
						
				// A missing prefab or component leaves the atlas unchanged, and the loop moves on
				// to the next atlas.
				if (ReplacementAtlas != null) 
				{
					atlas.replacement = ReplacementAtlas;
				}
							
				else 
				{
					Debug.LogError("Unable to find UIAtlas: " + atlasName);
				}

			}
		}
	
	#endregion
}
