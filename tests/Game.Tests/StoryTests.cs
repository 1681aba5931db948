using System.Reflection;
using UnityEngine;
using Xunit;

// Job 25, the story: the synopsis a new player taps through, the comic chapter that opens at its
// distance (kept as seen when closed), and its replay from the options' chapter list.
public class StoryTests
{
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	static StoryToonMng Story() { return Play.Field<StoryToonMng>(GameManager.gm, "m_storyToonMng"); }
	static string Text(StoryToonMng story, string label) { return Play.Field<UILabel>(story, label).text; }

	[Fact]
	public void ChapterOpensAt200MetersPageByPageAndIsKeptAsSeenWhenClosed()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			string[] pages = DataTests.Table("story_1");
			MethodInfo meterCheck = typeof(GameManager).GetMethod("MeterCheck", Private);
			GameDatabase.GetInstance().DictionarySetData("userData1", 0, "2");	// the third rotation's start: 200 m
			meterCheck.Invoke(gm, null);	// as a kill checks the distance
			Assert.Equal("200m/500m", gm.label_SwordView[9].text);
			StoryToonMng story = Story();
			Assert.True(story.gameObject.activeSelf);
			Assert.Equal(pages[0], Text(story, "nowStoryText"));
			Assert.Equal("New story", Text(story, "text1"));
			Play.Click(ButtonTag.PopUpCloseNoAction);	// the collection's new entry, shown over it

			for (int page = 1; page < pages.Length; page++)
				Play.Click(ButtonTag.Story_Next);
			Assert.Equal(pages[pages.Length - 1], Text(story, "nowStoryText"));
			Assert.Equal("CLOSE", Text(story, "NextCloseButtonText"));
			Assert.Equal(DataTests.Table("etc_string")[446].Replace("{0}", "500"), Text(story, "meterNextStoryText"));
			Play.Click(ButtonTag.Story_Back);
			Assert.Equal(pages[pages.Length - 2], Text(story, "nowStoryText"));

			Play.Click(ButtonTag.Story_Next);
			Play.Click(ButtonTag.Story_Next);
			Assert.True(story == null);	// closed and unloaded
			Assert.Equal(1, PlayerPrefs.GetInt("storyOpenChapter"));
			meterCheck.Invoke(gm, null);
			Assert.DoesNotContain(GameManager.popupLIST, p => p.name == "popup_story_toon(Clone)");
		}
	}

	[Fact]
	public void ReplayFromTheOptionsOpensOnlyAChapterAlreadySeen()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			PlayerPrefs.SetInt("storyOpenChapter", 1);
			Play.Click(ButtonTag.OptionMeterStoryChoiceViewOpen);
			GameObject list = GameObject.Find("popup_story_choice_view(Clone)");
			Play.Click(list.transform.Find("chapter2").gameObject);	// 500 m, not seen yet
			Assert.Equal(new[] { list }, GameManager.popupLIST);

			Play.Click(list.transform.Find("chapter1").gameObject);
			StoryToonMng story = Story();
			Assert.True(story.OptionOpen);
			Assert.Equal("Story replay", Text(story, "text1"));
			Assert.Equal(DataTests.Table("story_1")[0], Text(story, "nowStoryText"));
			Play.Click(ButtonTag.Story_Skip);
			Assert.True(story == null);	// closed and unloaded
			Assert.Equal(1, PlayerPrefs.GetInt("storyOpenChapter"));
		}
	}

	[Fact]
	public void SynopsisShowsItsSlidesTapByTapAndGoesAwayAfterTheLast()
	{
		using (Play play = Play.NewPlayer())
		{
			GameObject tap = GameObject.Find("popup_synopsis(Clone)");
			Assert.True(GameDatabase.GetInstance().gInfoValue.sinopState);
			Synopsis synopsis = tap.GetComponent<Synopsis>();

			UISprite shown = Play.Field<UISprite>(synopsis, "sprite_sinop");
			for (int slide = 1; slide <= 3; slide++)
			{
				Play.Wait(2f);	// the tap area wakes 2 s after each slide
				Play.Click(tap);
				Assert.Equal("Sinop_" + slide, shown.spriteName);
				Play.Click(tap);	// within the 2 s its collider is off: the tap hits nothing
				Assert.Equal("Sinop_" + slide, shown.spriteName);
			}
			Assert.Equal(DataTests.Table("etc_string")[451], Play.Field<UILabel>(synopsis, "lastTxt").text);
			Play.Wait(2f);
			Play.Click(tap);
			Assert.Null(GameObject.Find("popup_synopsis(Clone)"));
			Assert.False(GameDatabase.GetInstance().gInfoValue.sinopState);
		}
	}
}
