using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 10, mail: the mailbox list from the server (ReceiveList, MailInit's rows) and claiming a
// mail's rewards from its row (ReceiveGet, then MailGetRewardResult). The server stand-in makes up
// no mail, so a test gives it the mail, as the game's server would hold it.
public class MailTests
{
	static void Mail(Play play, string idx, string type, string num)
	{
		Kept.Table(play, "receive").Add(new Dictionary<string, string> { ["r_idx"] = idx, ["r_recieve"] = "0", ["r_title"] = "Gift",
			["r_name"] = "GM", ["r_insert_date"] = "2026-12-14", ["r_type"] = type, ["r_num"] = num });
	}

	// The mailbox's rows, as MailInit lists them.
	static MailInfo[] Rows()
	{
		return GameManager.gm.MailInitObjece().GetComponentsInChildren<MailInfo>();
	}

	// The row's claim button opens the reward popup, whose button sends the claim.
	static void Claim(MailInfo row)
	{
		Play.Click(Play.Field<ButtonMng>(row, "bm_GetReward").gameObject);
		Play.Click(Play.Field<ButtonMng>(GameManager.gm.mailReward, "bm").gameObject);
		Play.Wait(1f);
	}

	[Fact]
	public void TheMailboxListsTheServersMailAndAClaimedMailGivesItsRewards()
	{
		using (Play play = Play.NewPlayer())
		{
			Mail(play, "7", "dia,s,p", "5,20,30");
			Play.Click(ButtonTag.MailTapOpen);
			Assert.Contains(GameManager.gm.mailObject(), GameManager.popup_Tap_LIST);
			MailInfo row = Assert.Single(Rows());
			Assert.EndsWith("2026-12-14", Play.Field<UILabel>(row, "lab_date").text);
			Assert.EndsWith("x30", Play.Field<UILabel>(row, "lab_contents").text);

			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			int[] before = { info.DiamondAll(), info.StonAll(), info.PotionAll() };
			Claim(row);
			Assert.Equal(new[] { before[0] + 5, before[1] + 20, before[2] + 30 }, new[] { info.DiamondAll(), info.StonAll(), info.PotionAll() });
			Assert.Empty(MailBoxList.getInstance().GetMailBoxList());
			Assert.Empty(Kept.Table(play, "receive"));
		}
	}

	// Material boxes are kept by grade: the next start on another device reads each grade back.
	[Fact]
	public void ClaimedMaterialBoxesAreKeptByGradeOnAnotherDevice()
	{
		using (Play play = Play.NewPlayer())
		{
			Mail(play, "7", "mbox_0,mbox_1,mbox_2", "3,2,1");
			Play.Click(ButtonTag.MailTapOpen);
			Claim(Rows()[0]);
			Fresh.Launch();
			new Play(play.Server, play.UserId).Enter();
			NetworkManager n = NetworkManager.Instance;
			Assert.Equal(new[] { 3, 2, 1 }, new[] { n.mi_mat_box_c, n.mi_mat_box_b, n.mi_mat_box_a });
		}
	}

	// A mail the server no longer holds is answered -1: nothing is given and it stays. A jewel that
	// finds no free stack (jry_invenLv * 7) stops the claim before it is sent (notice 133).
	[Fact]
	public void AClaimTheServerRefusesOrAJewelWithNoRoomGivesNothing()
	{
		using (Play play = Play.NewPlayer())
		{
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			int dia = info.DiamondAll();
			Mail(play, "7", "dia", "5");
			Play.Click(ButtonTag.MailTapOpen);
			Kept.Table(play, "receive").Clear();
			Claim(Rows()[0]);
			Assert.Equal(dia, info.DiamondAll());
			Assert.Single(MailBoxList.getInstance().GetMailBoxList());

			int stacks = NetworkManager.Instance.jry_invenLv * 7;
			for (int k = 0; k < NewJewelryDataBase.nJewelryData.Length; k++)
				for (int l = 1; l <= 10 && stacks > 0; l++, stacks--)
					NewJewelryDataBase.nJewelryData[k].Obj["s_level" + l] = "1";
			Mail(play, "8", "jry_4_9,dia", "1,5");
			Play.Click(ButtonTag.MailTapOpen);
			Claim(Rows()[1]);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(dia, info.DiamondAll());
			Assert.Single(Kept.Table(play, "receive"));
		}
	}
}
