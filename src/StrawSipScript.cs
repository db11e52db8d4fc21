using UnityEngine;

/// <summary>
/// Empties a drink while the glass is held down on the eating screen. Update raises sipProgress,
/// shrinks the liquid's height and sinks and shrinks the ice cubes. ResetDrinkingScreen puts back
/// the scales and positions saved in Start. A static instance is set in Start for outside access.
/// </summary>
public class StrawSipScript : MonoBehaviour    
{
    public static StrawSipScript instance;
    public Transform liquid;
    public Transform[] icecubes;
    private Vector3 liquidInitialScale;
    private Vector3[] iceCubePositions, iceCubeScales;
    public AudioSource drinkSFX;
    public AudioSource slurpSFX;

    private bool shouldSip = false;
    private float sipProgress = 0;
    public float scrollSpeed = 0.05f;

	// Use this for initialization
	void Start () 
    {
        instance = this;
        // Keeps the cubes' starting places and sizes so that a reset can put them back in place.
        iceCubePositions = new Vector3[icecubes.Length];
        iceCubeScales = new Vector3[icecubes.Length];
        liquidInitialScale = liquid.localScale;
        for (int i = 0; i < icecubes.Length; i++)
        {
            iceCubePositions[i] = icecubes[i].localPosition;
            iceCubeScales[i] = icecubes[i].localScale;
        }
	}

    internal void ResetDrinkingScreen()
    {
        liquid.localScale = liquidInitialScale;
        for (int i = 0; i < icecubes.Length; i++)
        {
            icecubes[i].localPosition = iceCubePositions[i];
            icecubes[i].localScale = iceCubeScales[i];
        }

        sipProgress = 0;
    }

    private void OnMouseDown()
    {
        // Sipping starts only while the eating screen GUI is active.
        if (GamePlayCommonGUI.instance.eatingScreenGUI.activeSelf)
            shouldSip = true;
    }
    private void OnMouseUp()
    {
        if (GamePlayCommonGUI.instance.eatingScreenGUI.activeSelf)
        {
            shouldSip = false;

            if (slurpSFX && slurpSFX.isPlaying)
                slurpSFX.Stop();
            if (drinkSFX && drinkSFX.isPlaying)
                drinkSFX.Stop();
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (!shouldSip)
            return;

        // Once sipProgress reaches 1 the glass is empty, so further sipping only plays the slurp sound.
        if (sipProgress >= 1)
        {
            if (slurpSFX && !slurpSFX.isPlaying)
                slurpSFX.Play();
            return;
        }

        if (drinkSFX && !drinkSFX.isPlaying)
            drinkSFX.Play();

        // Progress rises by 0.3 per second, so the glass empties in about 3.3 seconds of holding.
        sipProgress += Time.deltaTime * 0.3f;
           
        liquid.localScale = new Vector3(liquid.localScale.x, 1-sipProgress, liquid.localScale.z);
        // The cubes stop moving at 0.9 progress. At that point their world y is 0.85 - 3.6 = -2.75
        // and their x and y scale is 0.7.
        if (sipProgress <= 0.9f)
        {
            for (int i = 0; i < icecubes.Length; i++)
            {
                // This sets the world position, while ResetDrinkingScreen restores the local
                // position.
                icecubes[i].position = new Vector3(icecubes[i].position.x, 0.85f - (sipProgress * 4), icecubes[i].position.z);
                icecubes[i].localScale = new Vector3(1 - sipProgress / 3.0f, 1 - sipProgress / 3.0f, 1);
            }
        }
    }
}
