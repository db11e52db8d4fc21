/*
 * A falling pizza that sticks to the first non-ground object it hits, becoming Landed and raising
 * PizzaWasCaught. Hitting ground destroys it and raises PizzaWasDropped only if it had landed
 * first.
 */
using UnityEngine;

public class DroppingPizza : MonoBehaviour {
	private const string GroundTag = "Ground";

	public delegate void VoidDelegate();
	public event VoidDelegate PizzaWasCaught;
	public event VoidDelegate PizzaWasDropped;

	public PizzaState State { get; private set; }

	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == GroundTag) {
			if (State == PizzaState.Landed && PizzaWasDropped != null) {
				PizzaWasDropped();
			}

			AudioManager.Play("land");
			Destroy(gameObject);
		} else if (State == PizzaState.Falling) {
			AudioManager.Play("pizza_land");
			transform.SetParent(other.transform);
			// Bumps the material's render queue by one, so this pizza renders after materials
			// still at the original queue.
			GetComponent<Renderer>().material.renderQueue++;

			State = PizzaState.Landed;

			if (PizzaWasCaught != null) {
				PizzaWasCaught();
			}
		}
	}
}
