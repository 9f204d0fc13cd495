// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, the legacy button, the camera anchor and the scrollable
// area, with only the members the game calls. Nothing is drawn; each component keeps what the game sets on it.
using UnityEngine;

/// <summary>The tk2d sprite component: keeps the sprite name, tint and scale.</summary>
public class tk2dSprite : MonoBehaviour
{
	/// <summary>Name of the sprite last set with SetSprite (the sprite collection itself is not modelled).</summary>
	public string spriteName = "";

	/// <summary>Sprite tint.</summary>
	public Color color = Color.white;

	/// <summary>Sprite mesh scale. The transform is not touched.</summary>
	public Vector3 scale = Vector3.one;

	/// <summary>Switches the sprite by its name in the collection.</summary>
	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

/// <summary>tk2d text mesh: keeps its text, tint and the values that limit what is shown.</summary>
public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>The text.</summary>
	public string text = "";

	/// <summary>Text tint.</summary>
	public Color color = Color.white;

	/// <summary>Number of characters the mesh can show (the game raises it one by one to type a text out).</summary>
	public int maxChars = 16;

	/// <summary>Scale of the text.</summary>
	public Vector3 scale = Vector3.one;
}

/// <summary>
/// Legacy tk2d button: when tapped (pressed, then released) while enabled, it sends messageName to targetObject.
/// </summary>
public class tk2dButton : MonoBehaviour
{
	/// <summary>Object that receives the message.</summary>
	public GameObject targetObject;

	/// <summary>Name of the method called on targetObject.</summary>
	public string messageName = "";

	bool pressed;

	void OnMouseDown()
	{
		if (!enabled)
			return;
		pressed = true;
	}

	void OnMouseUp()
	{
		if (!enabled || !pressed)
			return;
		pressed = false;
		if (targetObject != null)
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>tk2d camera anchor: keeps its camera and pixel offset (no layout is done).</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	/// <summary>Camera the object is anchored to.</summary>
	public Camera AnchorCamera;

	/// <summary>Offset from the anchor point, in pixels.</summary>
	public Vector2 AnchorOffsetPixels;
}

/// <summary>tk2dUI scrollable area: keeps its content length and bounds (no scrolling is done).</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	/// <summary>Length of the scrolled content.</summary>
	public float contentLength;

	/// <summary>Y position of the scroll bar.</summary>
	public float yBar;

	/// <summary>Upper y bound of the scrolled content.</summary>
	public float yMax;
}
