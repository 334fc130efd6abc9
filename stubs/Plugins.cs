// Stand-ins for the plug-ins: tk2d (text mesh, sprite, button), PackedSprite and SoundManager (no sprites
// or sound here), PieMenuManager, and AIFollow (pathfinding: a straight line).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
}

// On a mouse-up over its box, nearest to the main camera, sends messageName to targetObject.
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && targetObject != null && Camera.main != null
			&& Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue) && hit.transform == transform)
			targetObject.SendMessage(messageName);
	}
}

public class PackedSprite : MonoBehaviour
{
	public void PlayAnim(string name) { }
}

public static class SoundManager
{
	public static void PlaySFX(string clip, bool loop, float delay, float volume, float pitch, Vector3 position) { }
}

public class PieMenuManager
{
	static PieMenuManager instance;
	public static PieMenuManager Instance { get { return instance ?? (instance = new PieMenuManager()); } }
}

// Goes to the point in a straight line at moveSpeed, facing its way.
public class AIFollow : MonoBehaviour
{
	public float moveSpeed = 3;
	bool going;
	Vector3 target;

	public void StartPathAI(Vector3 point)
	{
		target = point;
		going = true;
	}

	void Update()
	{
		if (!going) return;
		Vector3 way = target - transform.position;
		if (way.magnitude > 0) transform.forward = way;
		transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
		going = transform.position.x != target.x || transform.position.y != target.y || transform.position.z != target.z;
	}
}
