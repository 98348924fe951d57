// Stand-in for the NGUI widgets: plain components that hold what the scripts set.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : MonoBehaviour
{
	public string text;
	public int fontSize;
}

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1;
}
