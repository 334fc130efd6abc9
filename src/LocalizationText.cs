/*
 * On start, sets the attached tk2dTextMesh to L_RU under a Russian system language and to L_EN
 * otherwise; an empty string keeps the old text and logs a red warning.
 */
using UnityEngine;

public class LocalizationText : MonoBehaviour 
{
	private tk2dTextMesh LText;
	public string L_EN = string.Empty;
	public string L_RU = string.Empty;

	void Start () 
	{
		LText = this.GetComponent<tk2dTextMesh>();
		if(Application.systemLanguage.ToString() == "Russian")
		{	
			if(L_RU != string.Empty)
				LText.text = L_RU;
			else
			Debug.Log("<color=red>Нет русской локализации</color>",gameObject);
		}
		else 
		{
			if(L_EN != string.Empty)
				LText.text = L_EN;
			else
				Debug.Log("<color=red>Нет английской локализации</color>",gameObject);
		}		

		LText.Commit();
	}

}
