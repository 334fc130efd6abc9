using UnityEngine;

/// <summary>
/// The factory's cooldown: cdTime seconds after a reset CreateUnit builds a unit and it starts again.
/// </summary>
public class timer : MonoBehaviour {
	public float cdTime = 80;
	float TimeStart;

	void Start () {
		ResetTimer();
	}
	void Update () {
		if(Time.time >= TimeStart + cdTime)
		{
			GetComponent<CreateUnit>().Create();
			ResetTimer();
		}
	}
	public void ResetTimer () {
		TimeStart = Time.time;
	}
}
