/*
 * Forces a 0.667 aspect ratio on Awake for the MainCamera-tagged camera, every camera in
 * eatingCameras and the optional nonEatingCamera. On Start it then calls TTCommon's camera setup,
 * but only if a TTCommon instance exists.
 */
using UnityEngine;


public  class CameraSettingScript : MonoBehaviour {

	GameObject mainCam;
	
	public Camera[] eatingCameras;
	
	public Camera nonEatingCamera;
	
    void Awake () 
	{
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		
		if(mainCam != null)
			mainCam.GetComponent<Camera>().aspect = 0.667f;
		
		for(int i = 0; i < eatingCameras.Length; i++)			
			eatingCameras[i].aspect = 0.667f;
		
		if(nonEatingCamera)
			nonEatingCamera.aspect = 0.667f;
    }
	
	void Start()
	{
		if(TTCommon.Instance)
			TTCommon.Instance.SetupCameras();
	}
}
