/*
 * Runs a step that needs milk poured and dry ingredients added. In FixedUpdate, tilting the bottle
 * past the pour angle grows the liquid's y scale from zero toward its authored height while sound
 * and animation play. Reaching that height hides the bottle and counts one addition down.
 * OnDryIngredientsAdded counts the other, and at zero the screen ends once. An interstitial may
 * show half a second after start.
 */
using UnityEngine;
using System.Collections;

public class CMScreen5Manager : MonoBehaviour {
	
 	public GameObject milkBottle,milkPourImage;
        public float pouringAngle, fillingSpeed;
        float targetMilkMaxHeight;
        public Transform targetLiquidMilk;
        float currentHeight;
        public AudioSource liquidPourSound;
        public PackedSprite milkAnimation;
	int totalStuffsToBeAdded = 2;
	bool isFinished;

	// Use this for initialization
	void Start () {
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		// Stores the authored height as the full level before squashing the liquid to zero.
		targetMilkMaxHeight = targetLiquidMilk.localScale.y;
		targetLiquidMilk.localScale = new Vector3(targetLiquidMilk.localScale.x,0,targetLiquidMilk.localScale.z);
		StartCoroutine(WaitToShowInterstitial());
	}
	
	void FixedUpdate () {
		// Checked every physics step, so the screen ends here whichever path brought the count to
		// zero.
		if(totalStuffsToBeAdded == 0){
			OnScreenDone();//Final Stuffs added FILL COMPLETED
			return;
		}
                // Pours only past pouringAngle, read as a signed angle (never the other way); e.g. pouringAngle
                // 30 with fillingSpeed 0.5 fills a height of 1 in about 2 seconds of tilt.
                if(Mathf.DeltaAngle(0, milkBottle.transform.localEulerAngles.z) > pouringAngle && milkBottle.activeSelf ){
			milkPourImage.SetActive(true);
                        // Time.deltaTime read in FixedUpdate gives the fixed step, so fillingSpeed
                        // is height per second of game time.
                        currentHeight +=  (fillingSpeed * Time.deltaTime );
                        targetLiquidMilk.localScale = new Vector3(targetLiquidMilk.localScale.x, currentHeight, targetLiquidMilk.localScale.z);
					if(liquidPourSound && !liquidPourSound.isPlaying){
						liquidPourSound.Play();
					}
					if(milkAnimation && !milkAnimation.IsAnimating()){
						milkAnimation.DoAnim(0);
					}
					// Once full, the bottle is deactivated, so the activeSelf check blocks further
					// pouring and this branch counts down only once.
					if(targetLiquidMilk.localScale.y >= targetMilkMaxHeight){
						currentHeight = 0;
						milkPourImage.SetActive(false);
						milkBottle.SetActive(false);
						totalStuffsToBeAdded--;
						if(liquidPourSound && liquidPourSound.isPlaying){
							liquidPourSound.Stop();
						}
						print("milk added");
					}
                }else{
					if(liquidPourSound && liquidPourSound.isPlaying){
						liquidPourSound.Stop();
					}
					milkPourImage.SetActive(false);
					if(milkAnimation && milkAnimation.IsAnimating()){
						milkAnimation.StopAnim();
					}
				}
        }
	
	public void OnDryIngredientsAdded(){
		totalStuffsToBeAdded--;
		if(totalStuffsToBeAdded == 0){
			OnScreenDone();//Final Stuffs added FILL COMPLETED
		}
	}

	internal void OnScreenDone () {
		if(isFinished) return;
		isFinished = true;
		if(milkAnimation && milkAnimation.IsAnimating()){
			milkAnimation.StopAnim();
		}
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
	
	IEnumerator WaitToShowInterstitial() {
		yield return new WaitForSeconds(0.5f);                      
		if(TTCommon.Instance!=null && Game.noAdsUnlocked != 1){
			TTCommon.Instance.ShowInterstitial (TTCommon.kInterstitialKey);
		}
	}
}
