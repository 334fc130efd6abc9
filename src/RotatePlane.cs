using UnityEngine;

/// <summary>
/// While enabled, turns its object Speed degrees a second about the vertical.
/// </summary>
public class RotatePlane : MonoBehaviour {
	public float Speed = 5;

	void Update () {
		transform.Rotate(0, Speed * Time.deltaTime, 0);
	}
}
