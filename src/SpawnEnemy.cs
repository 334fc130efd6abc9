using UnityEngine;

/// <summary>
/// Holds spawn points assigned in the inspector; it has no behaviour of its own.
/// </summary>
public class SpawnEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject[] spawn;
}
