using UnityEngine;

/// <summary>
/// The diamond box popup (GameManager.DiaBoxOpen sets rewardCnt, kept encoded, and opens it).
/// The first confirm (RewardClick, clickCnt 0) pays the diamonds and shows them; the next one
/// closes it.
/// </summary>
public class DiamondRewardPopUp : MonoBehaviour
{
	public string rewardCnt;
	public int clickCnt;
	[SerializeField] UILabel lab_reward;
	[SerializeField] GameObject obj_result;

	void OnEnable()
	{
		clickCnt = 0;
		lab_reward.text = string.Empty;
		NGUITools.SetActive(obj_result, false);
	}

	public void RewardClick()
	{
		if (clickCnt != 0)
		{
			return;
		}
		clickCnt++;
		int cnt = int.Parse(GameDatabase.DecodeString(rewardCnt));
		GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, cnt, 0, true, false);
		NetworkManager.Instance.UserInfoSender();
		lab_reward.text = "x" + cnt;
		NGUITools.SetActive(obj_result, true);
	}
}
