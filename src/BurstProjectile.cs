/*
 * Projectile that destroys itself on its first collision, spawning the burst prefab at the contact
 * point and playing the burst sound only on ground hits.
 */
using UnityEngine;
using UnityEngine.Events;

public class BurstProjectile : MonoBehaviour {
	private const string GroundTag = "Ground";

	[SerializeField] private float _lifeSpan = 0.0f;

	[SerializeField] private AudioClip _burstClip = null;

	[SerializeField] private GameObject _burstPrefab;

	private void Awake() {
		if (_lifeSpan > 0.0f) {
			Destroy(gameObject, _lifeSpan);
		}
	}

	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == GroundTag && _burstClip != null) {
			AudioManager.Play(_burstClip);
		}
		if (_burstPrefab != null) {
			// The spawn point is pushed 0.01 units along the contact normal, so the effect sits
			// just off the struck surface.
			Instantiate(_burstPrefab, other.contacts[0].point + other.contacts[0].normal * 0.01f, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
