/*
 * Flies a family attack sprite to a randomly picked end point with an iTween move each time the
 * component is enabled. On arrival it deals family damage to the current monster unless the map is
 * moving, shows the hit effect there, blanks the sprite and disables itself, so re-enabling it
 * starts the next attack.
 */
using UnityEngine;
using System.Collections;

using ScottGarland;

public class PlayerHealth : MonoBehaviour
{
    private GameManager aGm;

    public string typeStr = string.Empty;

    public Transform[] moveEndPos;
    private Vector3 startPos;
    private Vector3 destPos;
    private float timer;
    private float vx;
    private float vy;
    private float vz;
    public float xpwTime;
    public float ypw;
    public float[] xpw;
    public float xEndTime;
    System.Collections.Hashtable tweenParam = new System.Collections.Hashtable();
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float duration = 0.25f;
    public float powerX = 1.0f;

    [SerializeField] private Transform thisTr;
    [SerializeField] private UISprite uSpr;
    [SerializeField] private int number;
    private string strName;

    public iTween.LoopType loopYype;
    public Vector3 start_Pos;
    Transform Target;
    Transform ThisTrans;

    public bool rebirth8;

    [SerializeField] private AttackSpriteEffect attack_spr_ani;
    [SerializeField] private Transform attack_spr_trn;
    int endNum;
    public FamilyAttackDamageCoin[] fAtk_Dcoin;

    bool first = false;

    /// <summary>
    /// The sprite name is built only once, through the shared GameManager StringBuilder. The
    /// builder must be emptied first because other code also appends to it. Later enables reuse the
    /// cached name, which ITweenMoveEnd replaces with "No".
    /// </summary>
    void OnEnable()
    {
        if (!first)
        {
            aGm = GameManager.gm;
            transform.localPosition = startPos;
            GameManager.sb.Remove(0, GameManager.sb.Length);
            strName = GameManager.sb.Append("Ak_ef_family").Append(number).ToString();
            uSpr.spriteName = strName;
            uSpr.MakePixelPerfect();
            first = true;
        }
        transform.localPosition = startPos;
        uSpr.spriteName = strName;
        duration = 0.8f;

        // Random.Range with ints excludes the upper bound, so the index lies in 0..Length-1, and
        // moveEndPos needs at least one entry.
        endNum = Random.Range(0, moveEndPos.Length);
        Target = moveEndPos[endNum];
        StartITween();
    }

    void StartITween()
    {
        Vector3 getTargetPos = Target.position;

        tweenParam = new System.Collections.Hashtable();
        tweenParam.Clear();
        tweenParam.Add("easetype", easeType);
        tweenParam.Add("time", duration);
        tweenParam.Add("position", getTargetPos);

        // iTween calls ITweenMoveEnd by name on this object, so renaming the method silently drops
        // the callback.
        tweenParam.Add("oncomplete", "ITweenMoveEnd");
        iTween.MoveTo(gameObject, tweenParam);
    }

    void ITweenMoveEnd()
    {
        if (GameManager.gm.now_MonsterObjMng != null)
        {
            if (!GameManager.gm.MapMove)
            {
                // 패밀리 공격력
                GameManager.gm.MonsterAttackDamage((BigInteger)GameDatabase.GetInstance().gInfoValue.m_jry_ability_fDmg[number], "family", false);
            }
        }
        attack_spr_ani.enabled = true;
        attack_spr_trn.localPosition = moveEndPos[endNum].localPosition;

        uSpr.spriteName = "No";

        this.enabled = false;
    }
}
