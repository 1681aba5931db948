/*
 * Drives each option button through a new player's option popup and checks the setting, its label
 * or sprite, and the PlayerPrefs key it writes. The sound test relaunches with the same
 * PlayerPrefs and enters again as the same user, showing the mute is read back at start. Push and
 * optimization are clicked twice, so each test ends with those settings where they began.
 */
using Prime31;
using UnityEngine;
using Xunit;

// Job 24, the options: each of the option popup's buttons (a ButtonMng clicked through OnClick,
// as NGUI delivers it) toggles its setting, shows it and keeps it for the next start.
public class OptionTests
{
	/// <summary>
	/// The option labels are compared with lines of the etc_string text table.
	/// </summary>
	static string Etc(int line) { return DataTests.Table("etc_string")[line]; }

	[Fact]
	public void SoundButtonMutesAndIsKeptForTheNextStart()
	{
		using (Play first = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			Play.Click(ButtonTag.OptionTapOpen);
			Assert.True(Play.Field<GameObject>(gm, "object_Option").activeSelf);
			Assert.Equal(Etc(271), gm.text_optionSound.text);

			Play.Click(ButtonTag.OptionSound);
			// option_sound holds a SoundOption value; muting also silences every music source.
			Assert.Equal((int)SoundOption.Muted, PlayerPrefs.GetInt("option_sound"));
			Assert.Equal(Etc(272), gm.text_optionSound.text);
			Assert.Equal("main-copy_61", gm.uspr_optionSound_bg.spriteName);
			Assert.All(SoundMgr.GetInstance.music, m => Assert.Equal(0f, m.volume));

			// Relaunch resets the statics but keeps PlayerPrefs, so the muted value comes back as
			// Option_Sound 1.
			Fresh.Relaunch();
			new Play(first.Server, first.UserId).Enter();
			Assert.Equal(1, GameDatabase.GetInstance().gInfoValue.Option_Sound);
			Assert.All(SoundMgr.GetInstance.music, m => Assert.Equal(0f, m.volume));
			Play.Click(ButtonTag.OptionSound);
			// A second click goes from muted back to all sound.
			Assert.Equal((int)SoundOption.All, PlayerPrefs.GetInt("option_sound"));
			Assert.Equal(Etc(271), GameManager.gm.text_optionSound.text);
		}
	}

	[Fact]
	public void AutoSkillPushAndEffectButtonsToggleTheirSettings()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			Play.Click(ButtonTag.OptionTapOpen);
			Assert.Equal(new[] { 1, 1 }, new[] { info.Option_AutoSkill, info.Option_AutoSkillChange });	// a new player's: on
			Play.Click(ButtonTag.OptionAutoSkill);
			Play.Click(ButtonTag.OptionAutoSkillChange);
			Assert.Equal(new[] { 0, 0 }, new[] { info.Option_AutoSkill, info.Option_AutoSkillChange });
			// The keys are checked as the game writes them.
			Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("option_autoskill"), PlayerPrefs.GetInt("optuon_autoskill_change") });
			Assert.Equal(Etc(283), Play.Field<UILabel>(gm, "text_optionAutoSkill").text);
			Assert.Equal(Etc(285), Play.Field<UILabel>(gm, "text_optionAutoSkillChange").text);
			Play.Click(ButtonTag.OptionAutoSkill);
			Assert.Equal(1, info.Option_AutoSkill);

			// Whatever push starts at, two clicks return it there: one click registers for
			// messages and the other cancels them all.
			int push = PlayerPrefs.GetInt("option_push");
			int registered = GoogleCloudMessaging.registered.Count, cancels = GoogleCloudMessaging.cancelAllCount;
			Play.Click(ButtonTag.OptionPush);
			Play.Click(ButtonTag.OptionPush);
			Assert.Equal(push, PlayerPrefs.GetInt("option_push"));
			Assert.Equal(registered + 1, GoogleCloudMessaging.registered.Count);	// push on: registered for messages
			Assert.Equal(cancels + 1, GoogleCloudMessaging.cancelAllCount);	// push off: every message cancelled
			Assert.Equal(Etc(push == 1 ? 273 : 274), Play.Field<UILabel>(gm, "text_optionPush").text);

			// Guards the Assert.All checks below, which pass on an empty list.
			Assert.NotEmpty(GameManager.obj_Optimization);
			// Optimization 1 hides every listed object; clicking again writes 0 and shows them
			// all.
			Play.Click(ButtonTag.Optimization);
			Assert.Equal(1, PlayerPrefs.GetInt("optimization"));
			Assert.All(GameManager.obj_Optimization, o => Assert.False(o.activeSelf));
			Play.Click(ButtonTag.Optimization);
			Assert.Equal(0, PlayerPrefs.GetInt("optimization"));
			Assert.All(GameManager.obj_Optimization, o => Assert.True(o.activeSelf));
		}
	}
}
