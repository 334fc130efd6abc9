/*
 * Declares a private string-to-string dictionary that no method here touches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localization : MonoBehaviour {
Dictionary<string,string> Lang;
}
