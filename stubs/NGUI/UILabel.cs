// Stand-in for NGUI's UILabel: keeps the text and the look the code sets (nothing is drawn).
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	public string text = "";
	public Effect effectStyle = Effect.None;
	public UnityEngine.Color effectColor = UnityEngine.Color.black;
	public bool applyGradient;
}
