/*
 * Receives OnSelect commands and ignores every one of them.
 */
using UnityEngine;

public class MenuItemActions_5 : MonoBehaviour
{
	void OnSelect(string command)
	{
	}
	
}
