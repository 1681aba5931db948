using UnityEngine;

/// <summary>
/// The crafting tab (tap_making_list): its four panels (0 recipes, 1 materials, 2 auras, 3 high
/// stones) with their tab buttons, the scripts of the panels, and the colour of each recipe grade.
/// </summary>
public class MakingPopUp : MonoBehaviour
{
	public MakingInit m_init;
	public MakingMaterialInit mm_init;
	public MakingSelectInit ms_init;
	public MakingHihgStonInit mhs_init;

	public UIPanel[] panel_making;
	public UISprite[] panel_making_BtnSpr;
	public UILabel[] panel_makinr_label;

	// By grade (mk_rt): small, medium, large, legendary.
	public Color[] rating_color = {
		Color.white,
		new Color(0.3f, 0.9f, 0.3f),
		new Color(0.3f, 0.6f, 1f),
		new Color(1f, 0.6f, 0.1f),
	};
}
