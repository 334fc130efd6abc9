using UnityEngine;

/// <summary>
/// Shows the tutorial's steps one after another; after the last the tutorial is marked skipped.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public GameObject[] Steps;
	public int Step;

	protected virtual string SkipKey { get { return "SkipTutorial"; } }

	void Start () {
		Steps[Step].SetActive(PlayerPrefs.GetString(SkipKey) != "Skip");
	}
	public void SetTutorial () {
		if (PlayerPrefs.GetString(SkipKey) == "Skip")
			return;
		Steps[Step].SetActive(false);
		if (++Step < Steps.Length)
			Steps[Step].SetActive(true);
		else
			PlayerPrefs.SetString(SkipKey, "Skip");
	}
}
