// Stand-in for NGUI's UIWidget: the base of labels and sprites, holding colour, alpha, depth and size (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
