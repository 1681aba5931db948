/*
 * Scrolls the road and road-tile textures while the map is moving, and clears the stage once the
 * stopped map's current monster drops below zero HP. StartTweenColor fades both background color
 * tweens and swaps in new textures shortly after.
 */
using UnityEngine;
using System.Collections;

public class Scroll_Mapping : MonoBehaviour
{
    public int mapNumber;
    public int materialIndex;
    public Renderer rendererRoad;
    public Renderer rendererRoadTile;
    public float TilingX; // mapping 최소.0 최대.1
    public float TilingY; // mapping 최소.0 최대.1

    public Color StartCor;
    public Color EndCor;

    public MoveState moveState = MoveState.STOP;
    public TweenColor bg_tc;
    public TweenColor tl_tc;

    public Vector2 uvAnimationRate_roadBg = Vector2.zero;
    public string textureName = "_MainTex";

    public Vector2 uvOffset_road = Vector2.zero;

    private Vector2[] Buff_ts = new Vector2[]{new Vector2(0.5f,0), new Vector2(0.3f, 0), new Vector2(0.4f, 0) };

    void Awake()
    {
        rendererRoad.material.mainTextureScale = new Vector2(TilingX, TilingY);
        rendererRoadTile.material.mainTextureScale = new Vector2(10f, 1f);
    }

    void LateUpdate()
    {
        if (GameManager.gm.MapMove && moveState == MoveState.MOVE_START)
        {
            // timeScale is matched exactly against 1, 1.2 and 1.1; any other value keeps the
            // previous rate.
            if (Time.timeScale == 1f) uvAnimationRate_roadBg = Buff_ts[0];
            else if (Time.timeScale == 1.2f) uvAnimationRate_roadBg = Buff_ts[1];
            else if (Time.timeScale == 1.1f) uvAnimationRate_roadBg = Buff_ts[2];

            // At timeScale 1 the rate is (0.5, 0), so one 0.02 s frame adds 0.01 to x. The road
            // then moves 0.001 and the tile 0.05, because each uses a different multiplier.
            uvOffset_road += (uvAnimationRate_roadBg) * Time.deltaTime;
            // The offset keeps accumulating while the road renderer is disabled.
            if (rendererRoad.enabled)
            {
                rendererRoad.materials[materialIndex].SetTextureOffset(textureName, uvOffset_road * 0.1f);
                rendererRoadTile.materials[materialIndex].SetTextureOffset(textureName, uvOffset_road * 5f);
            }
        }
        else if (moveState == MoveState.STOP && GameManager.gm.now_MonsterObjMng != null && GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
        {
            GameManager.gm.MonsterClear();
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine; the textures change 0.1 s after the color tweens start.
    /// </summary>
    public IEnumerator StartTweenColor(Texture2D txt, Texture2D mtxt)
    {
        bg_tc.from = StartCor;
        bg_tc.to = EndCor;
        bg_tc.ResetToBeginning();
        bg_tc.enabled = true;

        tl_tc.from = StartCor;
        tl_tc.to = EndCor;
        tl_tc.ResetToBeginning();
        tl_tc.enabled = true;

        yield return new WaitForSeconds(0.1f);

        rendererRoad.material.mainTexture = txt;
        rendererRoadTile.material.mainTexture = mtxt;
    }

}
