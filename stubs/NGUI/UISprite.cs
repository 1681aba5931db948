// Stand-in for NGUI's UISprite: keeps the sprite name and atlas the code sets (nothing is drawn).
public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;

	// NGUI sizes the widget to the sprite's pixels in its atlas; there is no art here, so the size stays as set.
	public void MakePixelPerfect()
	{
	}
}
