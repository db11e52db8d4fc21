/*
 * Fires a ball from the shoot point toward the mouse cursor on each left click, but only after
 * SetActive has been given true.
 */
using UnityEngine;

public class ClownBlaster : MonoBehaviour {
	[SerializeField] public Transform _shootPoint = null;
	[SerializeField] public Camera _camera = null;

	[SerializeField] private GameObject _ballPrefab = null;

	[SerializeField] public float _shootStrength = 20.0f;

	private bool _active = false;

	private const float CameraDistance = 5.2f;

	public void SetActive(bool active) {
		_active = active;
	}

	private void Update() {
		if (Input.GetMouseButtonDown(0) && _active) {
			// The cursor is projected 5.2 units in front of the main camera, so the aim point lies
			// on that depth plane.
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, CameraDistance));
			Vector3 dir = (mousePos - _shootPoint.position).normalized;

			var ball = (GameObject)Instantiate(_ballPrefab, _shootPoint.position, Quaternion.identity);
			ball.GetComponent<Rigidbody>().AddForce(dir * _shootStrength, ForceMode.Impulse);
		}
	}
}
