/*
 * Runs a paged story-comic popup. It picks a chapter from the current map meter, or from
 * OpeionOpenMeter when OptionOpen is set, then shows each page's sprite and text, and the Next,
 * Back and Skip buttons move through pages or close the popup. StoryChapterStart must run first:
 * it sets the labels and layout, then calls SpriteView for page 0. SpriteView records the chapter
 * and page that B_Next and B_Back then step from. Each close path here clears OptionOpen before
 * calling POPUP_CLOSE.
 */
using UnityEngine;

public class StoryToonMng : MonoBehaviour {
	[SerializeField]
	private SpriteRenderer spriteRenderer;
	[SerializeField]
	private Sprite[] storyList;

	[SerializeField]
	private UILabel meterNextStoryText;
	[SerializeField]
	private UILabel nowStoryText;
	[SerializeField]
	private UILabel NextCloseButtonText;
	[SerializeField]
	private UILabel text1;

	[SerializeField]
	private int now_storyChapter = -1;
	[SerializeField]
	private int now_storyTxtIdx = -1;

	public bool OptionOpen = false;
	public bool CheckOpen = false;
	public int CheckChapter = 0;
	public bool playOpenMeterJump = false;
	/// <summary>
	/// Used in place of the map meter while OptionOpen is set; SpriteView advances it when the
	/// current option chapter runs out.
	/// </summary>
	public int OpeionOpenMeter = 200;

	/// <summary>
	/// Set once B_Next reaches the final page in option mode, so the next press closes the popup;
	/// B_Back clears it.
	/// </summary>
	bool option_lastPage = false;


	public StoryToonMng() {

	}

	public void StoryChapterStart() {
		// Escaped "\\n" sequences in the text table become real line breaks.
		if(!CheckOpen)
			text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[449].Replace("\\n","\n").ToString();
		else
			text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[448].Replace("\\n","\n").ToString();
		
		NextCloseButtonText.text = "NEXT>";

		int mapRot = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();

		// The map meter may be adjusted by the jump check, and OptionOpen then replaces it
		// entirely.
		if(playOpenMeterJump) {
			mapRot = StoryToonData.GetInstance().StoryMeterJumpCheck(mapRot);
		}

		if(OptionOpen) {
			mapRot = OpeionOpenMeter;
		}

		int chapter = StoryToonData.GetInstance().StoryOpenChapter(mapRot);
		if(OptionOpen) {
			chapter = StoryToonData.GetInstance().OptionStoryOpenChapter(mapRot);
		}

		// A chapter of -1 means there is nothing to show, so the popup closes at once.
		if(chapter == -1) {
			OptionOpen = false;
			GameManager.gm.POPUP_CLOSE(this.gameObject);
			return;
		}

		// Chapters 4 and 5 set the text lower (-166 rather than -130); other chapter numbers keep
		// the current positions.
		switch(chapter) {
		case 1:
		case 2:
		case 3:
			spriteRenderer.transform.localPosition = new Vector3(0.0f, 36.0f, 0.0f);
			nowStoryText.transform.localPosition = new Vector3(0.0f, -130.0f, 0.0f);
			
			break;
			
		case 4:
		case 5:
			spriteRenderer.transform.localPosition = new Vector3(0.0f, 36.0f, 0.0f);
			nowStoryText.transform.localPosition = new Vector3(0.0f, -166.0f, 0.0f);
			
			break;	
		}

		SpriteView(chapter, 0);
	}

	void RenderSpritePosition() {
	}

	/// <summary>
	/// StorySpriteIdx gives a pair, where [0] indexes storyList and [1] selects the chapter text,
	/// or null past the last page.
	/// </summary>
	void SpriteView(int storyChapter, int storyTxtIdx) {
		now_storyChapter = storyChapter;
		int[] spriteIdx = StoryToonData.GetInstance().StorySpriteIdx(storyChapter, storyTxtIdx);
		if(spriteIdx != null) {
			string ddss = GameDatabase.GetInstance().StoryChapterTextLoad(storyChapter, spriteIdx[1]);
			// If the text load returns the string "null", the method returns without updating
			// now_storyTxtIdx.
			if(ddss != "null") {
				spriteRenderer.sprite = storyList[spriteIdx[0]];
				nowStoryText.text = ddss;
				
				
				// Looks one page ahead; null means this is the last page, so the button reads
				// CLOSE and a next-meter message is shown.
				int[] ddd = StoryToonData.GetInstance().StorySpriteIdx(storyChapter, storyTxtIdx + 1);
				if(ddd == null) {
					if(!OptionOpen) {
						NextCloseButtonText.text = "CLOSE";
						int nowMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
						int nextMeter = StoryToonData.GetInstance().StoryNextMeter(nowMeter);
						// With no next meter, text 447 is shown; otherwise text 446 gets the next
						// meter inserted.
						if(nextMeter == -1) {
							string endStringTemp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[447];
							meterNextStoryText.text = GameDatabase.GetInstance().StringChangeInput(endStringTemp).Replace("\\n","\n").ToString();

						}else {
							string ddss1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[446];
							meterNextStoryText.text = GameDatabase.GetInstance().StringChangeInput(ddss1, new string[] {nextMeter.ToString()}).Replace("\\n","\n").ToString();
						}
					}else if(OptionOpen) {
						int nextMeter = StoryToonData.GetInstance().StoryNextMeter(OpeionOpenMeter);
						int o_nextChapter = StoryToonData.GetInstance().OptionStoryOpenChapter(nextMeter);
						Debug.Log("o_nextChapter : " + o_nextChapter + ", nextM : " + nextMeter);
						// In option mode a message appears only when no later option chapter
						// exists, and its text depends on whether mi_meter exceeds
						// StoryMeterCheck[4].
						if(o_nextChapter == -1) {
							NextCloseButtonText.text = "CLOSE";
							bool last_storyMeter = false;
							int na = StoryToonData.GetInstance().StoryMeterCheck[4];
							
							if(NetworkManager.Instance.mi_meter > na) {
								last_storyMeter = true;
							}
							Debug.Log("last_storyMeter : " + last_storyMeter + ", nextM : " + nextMeter);
							
							if(last_storyMeter) {
								string endStringTemp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[447];
								meterNextStoryText.text = GameDatabase.GetInstance().StringChangeInput(endStringTemp, new string[] {nextMeter.ToString()}).Replace("\\n","\n").ToString();
							}else {
								string ddss1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[446];
								meterNextStoryText.text = GameDatabase.GetInstance().StringChangeInput(ddss1, new string[] {nextMeter.ToString()}).Replace("\\n","\n").ToString();
							}
						}
					}


				}else {
					meterNextStoryText.text = string.Empty;
				}
			}else {
				return;
			}
		}else {
			// No page at this index: past page 0, option mode moves OpeionOpenMeter to the next
			// meter and restarts, and normal mode closes; at page 0 nothing happens.
			if(storyTxtIdx > 0) {
				if(OptionOpen) {
					int nextMeter = StoryToonData.GetInstance().StoryNextMeter(OpeionOpenMeter);
					int nextC = StoryToonData.GetInstance().StoryOpenChapter(nextMeter);

					
					nextC = StoryToonData.GetInstance().OptionStoryOpenChapter(nextMeter);

					OpeionOpenMeter = nextMeter;
					
					StoryChapterStart();
					SpriteView(nextC, 0);
				}else {
					OptionOpen = false;
					GameManager.gm.POPUP_CLOSE(this.gameObject);
				}
			}
			return;
		}

		now_storyTxtIdx = storyTxtIdx;
	}

	public void B_Back() {
		NextCloseButtonText.text = "NEXT>";
		int index1 = now_storyTxtIdx;
		now_storyTxtIdx--;

		int length = StoryToonData.GetInstance().StoryMeterCheck.Length;

		// The chapter is kept at 1 or above, and the page index is clamped to 0.
		if(now_storyChapter <= 1) {
			now_storyChapter = 1;
		}else if(now_storyChapter == length) {
			now_storyChapter = length;
		}

		if(now_storyTxtIdx < 0) {
			now_storyTxtIdx = 0;
		}

		if(OptionOpen) {
			option_lastPage = false;
			int[] ddd = StoryToonData.GetInstance().StorySpriteIdx(now_storyChapter, now_storyTxtIdx + 1);
			// In option mode, if a later page exists and the chapter differs from CheckChapter,
			// the chapter and page are reset and nothing is redrawn.
			if(ddd != null && CheckChapter != now_storyChapter) {
				now_storyChapter = CheckChapter;
				now_storyTxtIdx = index1;

				return;
			}
		}

		SpriteView(now_storyChapter, now_storyTxtIdx);
	}

	public void B_Next() {
		int index1 = now_storyTxtIdx;
		now_storyTxtIdx++;

		// Example: on page 2, Next moves to page 3 and checks page 4; if page 4 is missing, the
		// label becomes CLOSE, and the next press restores the page and closes.
		if(OptionOpen) {
			if(!option_lastPage) {
				int[] ddd = StoryToonData.GetInstance().StorySpriteIdx(now_storyChapter, now_storyTxtIdx + 1);
				if(ddd != null) {

				}else {
					NextCloseButtonText.text = "CLOSE";
					option_lastPage = true;
				}
			}else {
				now_storyChapter = CheckChapter;
				now_storyTxtIdx = index1;
				
				OptionOpen = false;
				GameManager.gm.POPUP_CLOSE(this.gameObject);

				return;
			}
		}

		SpriteView(now_storyChapter, now_storyTxtIdx);
	}

	/// <summary>
	/// Closes the popup immediately, whatever the page.
	/// </summary>
	public void B_Skip() {
		OptionOpen = false;
		GameManager.gm.POPUP_CLOSE(this.gameObject);
	}
}
