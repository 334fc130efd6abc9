using UnityEngine;

/// <summary>
/// The unit's animation state: shooting and moving.
/// </summary>
public class AnimationControler : MonoBehaviour {
	public bool shoot;
	public bool move;

	public void MoveChar () {
		move = true;
	}
	public void StopChar () {
		move = false;
	}
}
