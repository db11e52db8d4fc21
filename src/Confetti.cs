/*
 * Swaps the particle renderer's shared material to a random entry from the list every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class Confetti : MonoBehaviour {

	public Material[]particleMaterials;
	ParticleRenderer particleRenderer;
	public float speed = 1;
	void Start () 
	{
		particleRenderer = GetComponent<ParticleRenderer>();
		StartCoroutine(changeMaterialRoutine());
	}
	IEnumerator changeMaterialRoutine()
	{
		while (true)
		{
			// Integer Random.Range excludes the upper bound, so the index always falls within the
			// array.
			particleRenderer.sharedMaterial = particleMaterials[UnityEngine.Random.Range(0,particleMaterials.Length)];
			yield return new WaitForSeconds(0.1f);
		}
	}
	void Update () {
	
	}
}
