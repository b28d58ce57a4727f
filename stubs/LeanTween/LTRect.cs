// Stand-in for LTRect of LeanTween, a Unity add-on that no registry serves: a rectangle that LeanTween would animate.
using UnityEngine;

public class LTRect
{
	public Rect rect;

	public LTRect(float x, float y, float width, float height)
	{
		rect = new Rect(x, y, width, height);
	}
}
