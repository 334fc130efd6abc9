using UnityEngine;

/// <summary>
/// Flies to PositionTarget at its speed and is destroyed on arrival.
/// </summary>
public class Bullet : MonoBehaviour {
	public Vector3 PositionTarget;
	public float speed = 50;

	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, PositionTarget, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, PositionTarget) < 0.01f)
			Destroy(gameObject);
	}
}
