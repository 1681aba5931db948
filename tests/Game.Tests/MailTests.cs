using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
using Xunit;

// Job 10, mail: the mailbox list from the server (ReceiveList) and claiming a mail's rewards
// (ReceiveGet, then MailGetRewardResult). The server stand-in holds no mail and keeps only a
// mail's r_idx and r_recieve, so a test gives the server its row and the game the mail's
// contents as the list reply brings them (MailBoxList).
public class MailTests
{
	static void Mail(Play play, string idx, string type, string num)
	{
		Kept.Table(play, "receive").Add(new Dictionary<string, string> { ["r_idx"] = idx, ["r_recieve"] = "0" });
		MailBoxList.getInstance().GetMailBoxList().Add(JSONObject.Parse("{\"r_idx\":\"" + idx + "\",\"r_recieve\":\"0\",\"r_title\":\"Gift\",\"r_type\":\"" + type + "\",\"r_num\":\"" + num + "\"}"));
	}

	[Fact]
	public void TheMailboxOpensFromTheServerAndAClaimedMailGivesItsRewards()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.Click(ButtonTag.MailTapOpen);
			Assert.Contains(GameManager.gm.mailObject(), GameManager.popup_Tap_LIST);
			Assert.Empty(MailBoxList.getInstance().GetMailBoxList());

			Mail(play, "7", "dia,s,p", "5,20,30");
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			int[] before = { info.DiamondAll(), info.StonAll(), info.PotionAll() };
			Play.Click(ButtonTag.MailGetRewardPopUp, 0, 7);
			Play.Click(ButtonTag.MailGetRewardSender, 7);
			Play.Wait(1f);
			Assert.Equal(new[] { before[0] + 5, before[1] + 20, before[2] + 30 }, new[] { info.DiamondAll(), info.StonAll(), info.PotionAll() });
			Assert.Empty(MailBoxList.getInstance().GetMailBoxList());
			Assert.Empty(Kept.Table(play, "receive"));
		}
	}

	// A mail the server no longer holds is answered -1: nothing is given and it stays. A jewel that
	// finds no free stack (jry_invenLv * 7) stops the claim before it is sent (notice 133).
	[Fact]
	public void AClaimTheServerRefusesOrAJewelWithNoRoomGivesNothing()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.Click(ButtonTag.MailTapOpen);
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			int dia = info.DiamondAll();
			Mail(play, "7", "dia", "5");
			Kept.Table(play, "receive").Clear();
			Play.Click(ButtonTag.MailGetRewardSender, 7);
			Play.Wait(1f);
			Assert.Equal(dia, info.DiamondAll());
			Assert.Single(MailBoxList.getInstance().GetMailBoxList());

			int stacks = NetworkManager.Instance.jry_invenLv * 7;
			for (int k = 0; k < NewJewelryDataBase.nJewelryData.Length; k++)
				for (int l = 1; l <= 10 && stacks > 0; l++, stacks--)
					NewJewelryDataBase.nJewelryData[k].Obj["s_level" + l] = "1";
			Mail(play, "8", "jry_4_9,dia", "1,5");
			Play.Click(ButtonTag.MailGetRewardSender, 8);
			Play.Wait(1f);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(dia, info.DiamondAll());
			Assert.Single(Kept.Table(play, "receive"));
		}
	}
}
