// Stand-in for the NGUI toolkit, whose widgets are drawn by the engine's renderer: the widgets keep
// the values that the game's scripts set; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int width;
	public int height;

	public void MakePixelPerfect ()
	{
	}

	public void CalculateBounds ()
	{
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;

	public void ResetToBeginning ()
	{
		tweenFactor = 0f;
	}

	public void PlayForward ()
	{
		enabled = true;
	}
}

public class TweenAlpha : UITweener
{
}

public class TweenScale : UITweener
{
}
