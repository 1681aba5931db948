// Stand-in for NGUI's UIPanel: holds the panel alpha (nothing is drawn).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
