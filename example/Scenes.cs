// The scenes as the editor would hold them, built in code: objects, components, inspector values; art is blank.
using UnityEngine;

public static class Scenes
{
	public static void Build(string name)
	{
		if (name == "Main") MainMenu();
		else if (name == "MainMap5") MapScene.Build();
		else if (name.StartsWith("SCN_")) BattleScene.Build(name);
		else Debug.LogError("no scene " + name);
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 pos)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = pos;
		return o;
	}

	public static GameObject Box(string name, GameObject parent, Vector3 pos, Vector3 size, int layer = 0)
	{
		GameObject o = Obj(name, parent, pos);
		o.layer = layer;
		o.AddComponent<Collider>().size = size;
		return o;
	}

	public static tk2dTextMesh Text(string name, GameObject parent, Vector3 pos, string text = "")
	{
		var mesh = Obj(name, parent, pos).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A tk2d button named after the message it sends.
	public static tk2dButton Button(string message, GameObject parent, Vector3 pos, GameObject target)
	{
		GameObject o = Box(message, parent, pos, new Vector3(10, 10, 1), 10);
		o.AddComponent<tk2dSprite>();
		var button = o.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	// A template that Instantiate copies; inactive, so the scene itself never runs it.
	public static GameObject Prefab(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	public static Camera Cam(string name, Vector3 pos, Vector3 forward)
	{
		GameObject o = Obj(name, null, pos);
		o.tag = "MainCamera";
		o.transform.forward = forward;
		return o.AddComponent<Camera>();
	}

	// The main menu: its buttons in a row, the device id and a localized label above them.
	static void MainMenu()
	{
		Cam("Main Camera", new Vector3(0, 0, -10), new Vector3(0, 0, 1));
		GameObject menu = Obj("MainMenu", null, Vector3.zero);
		GameObject block = Obj("Block", null, Vector3.zero);
		block.SetActive(false);
		var control = menu.AddComponent<MainMenuControl>();
		control.ID_Device = Text("ID_Device", menu, new Vector3(0, 100, 0));
		control.Block = block;
		string[] buttons = { "NewGame", "LoadGlobalMap", "ClearGame", "MadRacerGame", "SRGame", "SCGame", "SCIGame" };
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], menu, new Vector3(20 * i, 0, 0), menu);
		Obj("Advertising", null, Vector3.zero).AddComponent<Advertising>();
		Obj("GooglePlay", null, Vector3.zero).AddComponent<GooglePlay>();
		var label = Text("Label", menu, new Vector3(0, 50, 0)).gameObject.AddComponent<LocalizationText>();
		label.L_EN = "New game";
		label.L_RU = "Новая игра";
	}
}
