/*
 * Each time it is enabled, places and scales the boss head costume for the current world and picks
 * its sprite.
 */
using UnityEngine;

public class BossHeadCostume : MonoBehaviour
{
    //임시스크립트

    //[슬라임, 코볼트, 늑대인간] 의 보스흉상 좌표를 달리해줘야 되서만듬

    [SerializeField]
    Transform bHeadCosTrans;

    [SerializeField]
    Vector3[] bHeadCosScl;
    [SerializeField]
    Vector3[] bHeadCosPos;

    [SerializeField]
    UISprite bHeadCostume;

    void OnEnable()
    {
        // world_num indexes both arrays directly, so each array needs one entry per world.
        int world_num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
        bHeadCosTrans.transform.localPosition = bHeadCosPos[world_num];
        bHeadCosTrans.transform.localScale = bHeadCosScl[world_num];

        int cosNum = GameManager.gm.now_MonsterObjMng.returnBossHeadCosNum();
        if (cosNum > 0)
        {
            string boss_idx = string.Empty;
            GameManager.sb.Remove(0, GameManager.sb.Length);
            // Names are costume number, an underscore, then the 1-based world: costume 3 at
            // world_num 0 gives "3_1". Values of 0 or less show "No".
            boss_idx = GameManager.sb.Append(cosNum).Append("_").Append(world_num + 1).ToString();
            bHeadCostume.spriteName = boss_idx;
            bHeadCostume.MakePixelPerfect();
        }
        else
        {
            bHeadCostume.spriteName = "No";
        }
    }
}
