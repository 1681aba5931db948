using System.Reflection;
using UnityEngine;
using Xunit;

// Job 25, the story: the synopsis a new player taps through, the comic chapter that opens at its
// distance (kept as seen when closed), and its replay from the options.
public class StoryTests
{
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	// The story popup's prefab holds a picture for each page of the five chapters.
	static void StoryPictures()
	{
		StoryToonMng prefab = GameDatabase.LoadResourcesPrefab("popup_story_toon").GetComponent<StoryToonMng>();
		Sprite[] pictures = new Sprite[25];
		for (int i = 0; i < pictures.Length; i++)
			pictures[i] = new Sprite();
		typeof(StoryToonMng).GetField("storyList", Private).SetValue(prefab, pictures);
	}

	// A button of the story popup (its back, next and skip are children of it).
	static void ClickIn(StoryToonMng story, ButtonTag tag)
	{
		GameObject go = new GameObject("button " + tag);
		go.transform.SetParent(story.transform, false);
		go.AddComponent<ButtonMng>().bt = tag;
		Play.Click(go);
	}

	static StoryToonMng Story() { return Play.Field<StoryToonMng>(GameManager.gm, "m_storyToonMng"); }
	static string Text(StoryToonMng story, string label) { return Play.Field<UILabel>(story, label).text; }

	[Fact]
	public void ChapterOpensAt200MetersPageByPageAndIsKeptAsSeenWhenClosed()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			StoryPictures();
			string[] pages = DataTests.Table("story_1");
			MethodInfo meterCheck = typeof(GameManager).GetMethod("MeterCheck", Private);
			GameDatabase.GetInstance().DictionarySetData("userData1", 0, "2");	// the third rotation's start: 200 m
			meterCheck.Invoke(gm, null);	// as a kill checks the distance
			Assert.Equal("200m/500m", gm.label_SwordView[9].text);
			StoryToonMng story = Story();
			Assert.True(story.gameObject.activeSelf);
			Assert.Equal(pages[0], Text(story, "nowStoryText"));

			for (int page = 1; page < pages.Length; page++)
				ClickIn(story, ButtonTag.Story_Next);
			Assert.Equal(pages[pages.Length - 1], Text(story, "nowStoryText"));
			Assert.Equal("CLOSE", Text(story, "NextCloseButtonText"));
			Assert.Equal(DataTests.Table("etc_string")[446].Replace("{0}", "500"), Text(story, "meterNextStoryText"));
			ClickIn(story, ButtonTag.Story_Back);
			Assert.Equal(pages[pages.Length - 2], Text(story, "nowStoryText"));

			ClickIn(story, ButtonTag.Story_Next);
			ClickIn(story, ButtonTag.Story_Next);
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
			StoryPictures();
			PlayerPrefs.SetInt("storyOpenChapter", 1);
			Play.Click(ButtonTag.OptionMeterStoryChoiceView, 500);
			Assert.Empty(GameManager.popupLIST);

			Play.Click(ButtonTag.OptionMeterStoryChoiceView, 200);
			StoryToonMng story = Story();
			Assert.True(story.OptionOpen);
			Assert.Equal(DataTests.Table("story_1")[0], Text(story, "nowStoryText"));
			ClickIn(story, ButtonTag.Story_Skip);
			Assert.True(story == null);	// closed and unloaded
			Assert.Equal(1, PlayerPrefs.GetInt("storyOpenChapter"));
		}
	}

	[Fact]
	public void SynopsisShowsItsSlidesTapByTapAndGoesAwayAfterTheLast()
	{
		using (Play play = Play.NewPlayer())
		{
			GameObject popup = GameObject.Find("popup_synopsis(Clone)");
			Assert.True(popup.activeSelf);
			Assert.True(GameDatabase.GetInstance().gInfoValue.sinopState);

			// The popup's tap area carries Synopsis, with the popup as its parentObj and a text per slide.
			GameObject tap = new GameObject("tap");
			tap.SetActive(false);
			tap.transform.SetParent(popup.transform, false);
			Synopsis synopsis = tap.AddComponent<Synopsis>();
			Scenes.Fill(synopsis);
			typeof(Synopsis).GetField("parentObj", Private).SetValue(synopsis, popup);
			typeof(Synopsis).GetField("TextList", Private).SetValue(synopsis, new[] { new GameObject("text0"), new GameObject("text1"), new GameObject("text2"), new GameObject("text3") });
			tap.SetActive(true);

			for (int slide = 1; slide <= 3; slide++)
			{
				Play.Wait(2f);	// the tap area wakes 2 s after each slide
				Assert.True(Play.Field<BoxCollider>(synopsis, "Box_btn").enabled);
				Play.Click(tap);
				Assert.Equal("Sinop_" + slide, Play.Field<UISprite>(synopsis, "sprite_sinop").spriteName);
			}
			Assert.Equal(DataTests.Table("etc_string")[451], Play.Field<UILabel>(synopsis, "lastTxt").text);
			Play.Wait(2f);
			Play.Click(tap);
			Assert.Null(GameObject.Find("popup_synopsis(Clone)"));
			Assert.False(GameDatabase.GetInstance().gInfoValue.sinopState);
		}
	}
}
