/*
 * Builds the mail list panel with one row per MailBoxList entry and binds each row to its MailInfo
 * through a callback. It also maps mail titles to display text for the JP app. After setup it
 * schedules a scroll-position refresh at 0.1 s and closing of the loading screen at 0.2 s, in that
 * order.
 */
using UnityEngine;

using Boomlagoon.JSON;


public class MailInit : MonoBehaviour {

    [SerializeField]
    UIDraggablePanel2 ud_panel2;
    [SerializeField]
    GameObject obj_nomail;
    [SerializeField]
    Animation ani_char;
    int mailCount;

    public void Init()
    {
        int mailCount = MailBoxList.getInstance().GetMailBoxList().Count;
        // With no mail, the no-mail object is shown and the character plays its failure animation.
        // The panel is still initialised, with zero rows.
        if (mailCount == 0)
        {
            NGUITools.SetActive(obj_nomail, true);
            ani_char.Play("bossfailed");
        }
        else
        {
            NGUITools.SetActive(obj_nomail, false);
        }
        this.mailCount = mailCount;

		// The callback runs for each list item the panel binds. It parses the record's r_idx as an
		// integer, which throws if it is not numeric, and hands both numbers to SetData.
		ud_panel2.Init(mailCount, delegate(UIListItem item, int index) {
				
				int mailScriptIdx = int.Parse(MailBoxList.getInstance().GetMailBoxList()[index]["r_idx"].Str);
				MailInfo mi = item.Target.GetComponent<MailInfo>();
				mi.SetData(index, mailScriptIdx);
			});

        Invoke("ResetPosi", 0.1f);
        Invoke("Loading", 0.2f);
    }

    /// <summary>
    /// For JP, two encoded titles map to fixed strings. A title of the form N + "일보상" with N from 1
    /// to 30 becomes chackStr + "日報酬!"; for example, "7일보상" matches at i = 7. KR returns the title
    /// unchanged and other countries get an empty string.
    /// </summary>
    public string MailTitle(string country,string r_title)
    {
        string retStr = string.Empty;
		if (country == "JP")
		{
			string check_title = GameDatabase.EncodeString(r_title);



            if (check_title == "7ISg66y8")
			{
				retStr = "♥";
			}
			else if (check_title == "7Jew7IaN7Lac7ISd67O07IOB")
			{
				retStr = "連続ログイン報酬!" ;
			}
			else
			{
				bool chackiling = false;
				string chackStr =GameDatabase.GetInstance().returnIntCheckStr(r_title);
				// A returnIntCheckStr result of "null_int" skips the day-title loop, so the title
				// is returned as it is.
				if (chackStr != "null_int")
				{
					for (int i = 1; i < 31; i++)
					{
                        GameManager.StringBuilderRemove();
                        string ilingStr = GameManager.sb.Append(i).Append( "일보상").ToString();
						if (ilingStr == r_title)
						{
                            GameManager.StringBuilderRemove();
                            retStr = GameManager.sb.Append(chackStr).Append("日報酬!").ToString();
							chackiling = true;
							break;
						}
					}
					if (!chackiling)
						retStr = r_title;
				}
				else
				{
					retStr = r_title;
				}
			}
		}
		else if (country == "KR")
		{

			retStr = r_title;
		}
		else if(country == "EN")
		{
		}

        return retStr;
    }


    void ResetPosi()
    {
        ud_panel2.UpdateCurrentPosition();
    }
    void Loading()
    {
        GameManager.gm.LoadingClose();
    }
}
