// Stand-in for NGUI (the interface kit): the widgets the game touches; a label prints each new text,
// as a player would see it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	protected string mText;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			Debug.Log("[" + name + "] " + value);
		}
	}
}

public class UISprite : MonoBehaviour
{
	public int height;
}

/// <summary>
/// Lays its children out one under another, by their UISprite heights, on the next frame.
/// </summary>
public class UITable : MonoBehaviour
{
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow)
		{
			return;
		}
		repositionNow = false;
		float y = 0;
		foreach (Transform child in transform.children)
		{
			child.localPosition = new Vector3(0, y, 0);
			UISprite sprite = child.GetComponent<UISprite>();
			y -= sprite == null ? 0 : sprite.height;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	/// <summary>
	/// The size of the clipped view, given by the scene.
	/// </summary>
	public Vector2 clipSize;

	public Vector2 GetViewSize()
	{
		return clipSize;
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the panel and its clip offset, so the view shows what lies relative further on.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		UIPanel panel = GetComponent<UIPanel>();
		panel.transform.localPosition += relative;
		panel.clipOffset -= relative;
		Debug.Log("[" + name + "] scrolled to " + panel.clipOffset.y);
	}
}
