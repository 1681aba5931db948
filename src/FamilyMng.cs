/*
 * Runs one companion's repeating attack cycle. Awake builds the idle and four action sprite names
 * from mFamilNumber and reads the base interval from mAt_obj's name. LateUpdate starts
 * FamilyAttack whenever FamilyState is false. FamilyAttack waits the interval, starts FamilySpr
 * unless attacks are paused, and clears FamilyState 0.1 seconds later so the next cycle can begin.
 * FamilySpr shows a random action sprite, enables the next PlayerHealth in turn, and then returns
 * to idle.
 */
using UnityEngine;
using System.Collections;
using System;

public class FamilyMng : MonoBehaviour {
    public int mFamilNumber;
    [SerializeField]
    private Animation mFamily;
    [SerializeField]
    private UISprite mSpr;
    [SerializeField]
    private string[] mFamilyActionStr;
    [SerializeField]
    private string mFamilyIdleStr;
    [SerializeField]
    private GameObject mAt_obj;
     [SerializeField]
    private float attack_time = 1.5f;
    private float mAttack_bTime;
    private float mAttack_Spd;
     public PlayerHealth[] pHealth;
     [SerializeField]
     Transform[] tt;
    public int dmgTextCount;
    void Awake() {
        // Any serialized value is replaced with four names of the form "family" + number +
        // "_action_" + 0 to 3.
        mFamilyActionStr = new string[4];
        for (int i = 0; i < mFamilyActionStr.Length; ++i)
        {
            GameManager.sb.Remove(0, GameManager.sb.Length);
            mFamilyActionStr[i] = GameManager.sb.Append("family").Append(mFamilNumber).Append("_action_").Append(i).ToString();
        }

        GameManager.sb.Remove(0, GameManager.sb.Length);
        mFamilyIdleStr = GameManager.sb.Append("family").Append(mFamilNumber).Append("_action_idle").ToString();

        mSpr.spriteName = mFamilyIdleStr;
        mSpr.MakePixelPerfect();

        // mAt_obj's name must parse as a float, for example "1.5", or Awake throws.
        mAttack_bTime = float.Parse(mAt_obj.name);
    }

    bool frist;
    void OnEnable()
    {
        frist = true;
        FamilyState = false;
    }

    bool FamilyState;
    void LateUpdate()
    {
        if (GameManager.gm.MapMove)
        {
            // Only companions numbered below 4 spin tt[0] and tt[1] by -20 degrees per frame while
            // the map moves.
            if (mFamilNumber < 4)
            {
                tt[0].Rotate(0f, 0f, -20f);
                tt[1].Rotate(0f, 0f, -20f);
            }
        }

        // FamilyState stays true for a whole cycle, so only one FamilyAttack runs at a time.
        // OnEnable clears it so a new cycle starts after re-enabling.
        if (!FamilyState)
        {

            StartCoroutine(FamilyAttack());
            FamilyState = true;
        }
    }

    int ballNum;

    IEnumerator FamilyAttack()
    {
        if (GameManager.gm.gType != GameType.GamePause)
        {
            // Interval is the base minus 0.01 seconds per open level, counting at most 100 levels,
            // minus 0.1 seconds per level of relic 0. For example, base 2.0, level 50 and relic 3
            // give 2.0 - 0.5 - 0.3 = 1.2 seconds. While paused, the previous attack_time is
            // reused.
            int familyMaxSpdLv = GameDatabase.GetInstance().gInfoValue.mFamilyOpnLv[mFamilNumber];
            if (familyMaxSpdLv > 100)
                familyMaxSpdLv = 100;
            mAttack_Spd = mAttack_bTime - ((float)familyMaxSpdLv * 0.01f);

            int rLv = GameDatabase.GetInstance().rDataReturn.mRelicsLevel[0];
            if (rLv > 0)
            {
                mAttack_Spd = mAttack_Spd - (rLv * 0.1f);
            }
            attack_time = mAttack_Spd;
        }
        yield return new WaitForSeconds(attack_time);
        if (!GameManager.gm.FamilyAttackPause())
        {
            StartCoroutine(FamilySpr());
        }
        yield return new WaitForSeconds(0.1f);
        FamilyState = false;
    }


    IEnumerator FamilySpr()
    {
        // Each pose lasts 40% of the interval, at most 0.5 seconds, so 1.2 seconds gives 0.48. The
        // attack sprite and PlayerHealth are used only in the three dungeon game types.
        float spd = attack_time * 0.4f;
        if (spd > 0.5f)
            spd = 0.5f;
        yield return new WaitForSeconds(spd);
        if (GameManager.gm.gType == GameType.NormalDungeon || GameManager.gm.gType == GameType.BossDungeon|| GameManager.gm.gType == GameType.DayDungeon )
        {
            mSpr.spriteName = mFamilyActionStr[UnityEngine.Random.Range(0, 4)];
            mSpr.MakePixelPerfect();

            // ballNum walks through pHealth in order and wraps to 0 after the last entry.
            pHealth[ballNum].enabled = true;
            ballNum++;
            if (ballNum >= pHealth.Length)
                ballNum = 0;
        }
        yield return new WaitForSeconds(spd);
        mSpr.spriteName = mFamilyIdleStr;
        mSpr.MakePixelPerfect();
    }

}
