// Stand-in for NGUI's UIAtlas: a sprite atlas reference (no art is held).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
