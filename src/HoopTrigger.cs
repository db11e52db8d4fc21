/*
 * A scoring hoop: when a projectile-tagged object enters its trigger, it plays the score sound and
 * invokes the score event with this hoop's score.
 */
using UnityEngine;

public class HoopTrigger : MonoBehaviour {
	private const string ProjectileTag = "Projectile";

	[SerializeField] private int _score = 10;
	public int Score { get { return _score; } set { _score = value; } }

	[SerializeField] private HoopEvent _onScore = new HoopEvent();

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == ProjectileTag) {
			AudioManager.Play("SkeeBall_Score");
			_onScore.Invoke(_score);
		}
	}
}
