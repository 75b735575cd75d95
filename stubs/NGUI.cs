// Stand-in for the NGUI UI library: widgets hold what they show, and nothing renders or animates here.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;

	/// <summary>The nearest UIRect above this one.</summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
				if (t.GetComponent<UIRect>() != null)
					return t.GetComponent<UIRect>();
			return null;
		}
	}
}

public class UIWidget : UIRect { }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UISprite : UIWidget { public string spriteName; }
public class UILabel : UIWidget { public string text; }
public class UIPanel : UIRect { public Texture2D clipTexture; }

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public bool isEnabled = true;
	public Action onClick;

	/// <summary>What a touch on the button does.</summary>
	public void Click()
	{
		current = this;
		onClick();
	}
}

public class TweenScale : MonoBehaviour { }

public class TweenAlpha : MonoBehaviour
{
	/// <summary>Sets the alpha at once: nothing animates here.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		go.GetComponent<UIRect>().alpha = alpha;
		return go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
	}
}

public class SetRenderQueue : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>A copy of prefab under parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0)
			UnityEngine.Object.DestroyImmediate(t.GetChild(0).gameObject);
	}
}
