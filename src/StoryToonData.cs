/// <summary>
/// Which story chapter opens at which distance. Chapter c (1-based) opens at StoryMeterCheck[c - 1]
/// metres; the number of chapters already opened is kept in EncryptedPlayerPrefs "storyOpenChapter".
/// Chapter c's pages are the lines of text table "story_c", its sprites follow those of the
/// chapters before it in StoryToonMng.storyList.
/// </summary>
public class StoryToonData {

	private static StoryToonData instance;

	public int[] StoryMeterCheck = { 200, 500, 1000, 1500, 2000 };

	const string OpenKey = "storyOpenChapter";

	public static StoryToonData GetInstance() {
		if(instance == null)
			instance = new StoryToonData();
		return instance;
	}

	int OpenedChapters() {
		return EncryptedPlayerPrefs.GetInt(OpenKey);
	}

	void SetOpened(int count) {
		if(count > OpenedChapters())
			EncryptedPlayerPrefs.SetInt(OpenKey, count);
	}

	int ChapterAt(int meter) {
		for(int i = 0; i < StoryMeterCheck.Length; i++) {
			if(StoryMeterCheck[i] == meter)
				return i + 1;
		}
		return -1;
	}

	/// <summary>Chapters below the best distance reached count as opened.</summary>
	public void MyHighMeterStorySkip(int highMeter) {
		int count = 0;
		for(int i = 0; i < StoryMeterCheck.Length; i++) {
			if(StoryMeterCheck[i] < highMeter)
				count = i + 1;
		}
		SetOpened(count);
	}

	/// <summary>The chapter that opens at exactly this distance, -1 if none or already opened.</summary>
	public int StoryOpenChapter(int meter) {
		int chapter = ChapterAt(meter);
		if(chapter == -1 || chapter <= OpenedChapters())
			return -1;
		return chapter;
	}

	/// <summary>The chapter at this distance for replay, -1 if none or not opened yet.</summary>
	public int OptionStoryOpenChapter(int meter) {
		int chapter = ChapterAt(meter);
		if(chapter == -1 || chapter > OpenedChapters())
			return -1;
		return chapter;
	}

	/// <summary>Every chapter up to this distance is opened.</summary>
	public void StoryOpenChapterSave(int meter) {
		int count = 0;
		for(int i = 0; i < StoryMeterCheck.Length; i++) {
			if(StoryMeterCheck[i] <= meter)
				count = i + 1;
		}
		SetOpened(count);
	}

	/// <summary>
	/// The distance of the first unopened chapter that was passed without landing on it, -1 if
	/// none.
	/// </summary>
	public int StoryMeterJumpCheck(int meter) {
		int opened = OpenedChapters();
		for(int i = opened; i < StoryMeterCheck.Length; i++) {
			if(StoryMeterCheck[i] < meter)
				return StoryMeterCheck[i];
		}
		return -1;
	}

	/// <summary>The next chapter's distance after this one, -1 after the last.</summary>
	public int StoryNextMeter(int meter) {
		for(int i = 0; i < StoryMeterCheck.Length; i++) {
			if(StoryMeterCheck[i] > meter)
				return StoryMeterCheck[i];
		}
		return -1;
	}

	/// <summary>The end of the distance interval shown beside the meter: the next chapter's distance.</summary>
	public int StoryMeterInterval(int meter) {
		return StoryNextMeter(meter);
	}

	/// <summary>{sprite index, page index} of a chapter's page, null past its last page.</summary>
	public int[] StorySpriteIdx(int chapter, int page) {
		if(chapter < 1 || chapter > StoryMeterCheck.Length || page < 0)
			return null;
		int first = 0;
		for(int c = 1; c < chapter; c++)
			first += PageCount(c);
		if(page >= PageCount(chapter))
			return null;
		return new int[] { first + page, page };
	}

	int PageCount(int chapter) {
		return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("story_" + chapter).Length;
	}
}
