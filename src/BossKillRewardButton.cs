/*
 * Click handler for a reward popup button. Defalt grants BossKillReward(1, true) directly, while
 * X2 to X5 request the ad named with the matching multiplier and close the popup. None does
 * nothing.
 */
using UnityEngine;

public class BossKillRewardButton : MonoBehaviour
{
    int[] RewardValue;

    public BK_Tag bk_tag;

    public int[] mRewardValue    //킬보상값 계산
    {
        get { return RewardValue; }
        set { RewardValue = value; }
    }

    void OnClick()
    {
        // Unity messages still reach a disabled component, so the enabled flag is tested here.
        // This is what makes the popup's 0.5 s lockout work.
        if (!enabled)
            return;
        switch (bk_tag)
        {
            case BK_Tag.Defalt:
                GameManager.gm.BossKillReward(1, true);
                break;
            case BK_Tag.X2:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X2");  //광고보고 다른보상주기
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject);
                break;
            case BK_Tag.X3:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X3");  //광고보고 다른보상주기
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject);
                break;
            case BK_Tag.X4:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X4");  //광고보고 다른보상주기
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject);
                break;
            case BK_Tag.X5:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X5");  //광고보고 다른보상주기
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject);
                break;
        }
    }
}
