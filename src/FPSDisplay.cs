using UnityEngine;

/// <summary>
/// The frame rate on screen, every half second; GameManager turns it off (fpsEnable) when the
/// damage text is switched off for speed.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
	public bool fpsEnable = true;
	[SerializeField] UILabel lab_fps;

	int frames;
	float elapsed;

	void Update()
	{
		if (!fpsEnable)
		{
			lab_fps.text = string.Empty;
			return;
		}
		frames++;
		elapsed += Time.deltaTime;
		if (elapsed >= 0.5f)
		{
			lab_fps.text = string.Format("{0:0} FPS", frames / elapsed);
			frames = 0;
			elapsed = 0f;
		}
	}
}
