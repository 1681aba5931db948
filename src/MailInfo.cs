/*
 * Fills one row of the mail list from the mail record at a given position in MailBoxList. It
 * writes a sender line, a date line, and a reward summary built from two parallel comma-separated
 * fields of the record. The row's reward button receives both the list position and the record's
 * r_idx. All text is assembled in the shared GameManager.sb builder, which StringBuilderRemove
 * clears before each use so that every piece starts from an empty builder.
 */
using UnityEngine;

using Boomlagoon.JSON;

public class MailInfo : cUIScrollListBase {

    [SerializeField]
    UILabel lab_senderName;
    [SerializeField]
    UILabel lab_contents;
    [SerializeField]
    UILabel lab_date;
    [SerializeField]
    ButtonMng bm_GetReward;

    [SerializeField]
    Animation ani;

    /// <summary>
    /// idx must be a valid position in GetMailBoxList(), because the record is read by that index.
    /// r_idx is not used to build any text; it is only stored on the button at the end.
    /// </summary>
    public void SetData(int idx,int r_idx)
    {
        JSONObject jo = MailBoxList.getInstance().GetMailBoxList()[idx];
        string country = NetworkManager.Instance.AppCountry();
        // The sender line depends on the app country. JP shows a fixed sender name after label 11
        // of etc_string. KR shows the record's r_name after the same label. Any other country
        // leaves the sender label as it was.
        if (country == "JP")
        {
            GameManager.StringBuilderRemove();
            lab_senderName.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[11]).Append("SOLVIRIA").ToString();
        }
        else if (country == "KR")
        {
            GameManager.StringBuilderRemove();
            lab_senderName.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[11]).Append(jo["r_name"].Str).ToString();
        }
        else if(country == "EN")
        {
        }
        GameManager.StringBuilderRemove();
        lab_date.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[13]).Append(jo["r_insert_date"].Str).ToString();


        // r_type and r_num are parallel lists where entry i of one pairs with entry i of the
        // other. For example, r_type "p,dia" with r_num "3,10" gives two rewards. r_num needs at
        // least as many entries as r_type, or jo_num[i] throws.
        string[] jo_type = jo["r_type"].Str.Split(',');
        string[] jo_num = jo["r_num"].Str.Split(',');
        string rewardType = string.Empty;
        // Each recognised type appends "name" + "x" + count to rewardType, with a leading comma
        // once rewardType is non-empty. For "p,dia" with "3,10", the first pass adds label14 +
        // "x3" and the second adds "," + label62 + "x10". Types that match no case add nothing.
        for (int i = 0; i < jo_type.Length; i ++)
        {
            // The builder is cleared on each pass because its result is concatenated onto
            // rewardType; any leftover text would be repeated.
            GameManager.StringBuilderRemove();
            switch (jo_type[i])
            {
                case "p":
				    string ttt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[14];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt).Append("x").Append(jo_num[i]).ToString();
                    break;
                case "s":
                    string ttt1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[15];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt1).Append("x").Append(jo_num[i]).ToString();
                    break;
				case "bdkey":
					string ttt2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[44];
					rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt2).Append("x").Append(jo_num[i]).ToString();

					break;
				case "bomb10":
					string ttt3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[45];
					rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt3).Append("x").Append(jo_num[i]).ToString();

					break;
				case "fruit":
					string ttt4 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[46];
					rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt4).Append("x").Append(jo_num[i]).ToString();

					break;
				case "mechanic":
					string ttt5 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[47];
					rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt5).Append("x").Append(jo_num[i]).ToString();

					break;
                case "dia":
                    string ttt6 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[62];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt6).Append("x").Append(jo_num[i]).ToString();
                    break;
                case "jrybox":
                    string ttt7 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[508];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(ttt7).Append("x").Append(jo_num[i]).ToString();
                    break;
                case "fmytk_b":
                    string fmytkb1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[509];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(fmytkb1).Append("x").Append(jo_num[i]).ToString();
                    break;
                case "fmytk_p":
                    string fmytkp1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[510];
                    rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(fmytkp1).Append("x").Append(jo_num[i]).ToString();
                    break;
                // Types not matched exactly are split on '_'. The first part picks the kind of
                // reward and the later parts are parsed as integer indices, so a non-numeric part
                // throws FormatException.
                default:
                    string[] splitVal = jo_type[i].Split('_');
                    switch (splitVal[0])
                    {
                        case "cost":
                            string[] costumeName = new string[]
                                {"costume_head_name",
                                     "costume_amor_name",
                                     "costume_gloves_name",
                                     "costume_shoes_name"};

                            // For "cost_a_b", a picks one of the four table names in costumeName
                            // and b picks the row in that table. For example, "cost_1_7" reads row
                            // 7 of costume_amor_name. A value of a outside 0–3 throws
                            // IndexOutOfRangeException.
                            int a = int.Parse(splitVal[1]);
                            int b = int.Parse(splitVal[2]);
                            string costumeStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeName[a])[b];
                            GameManager.StringBuilderRemove();
                            rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(costumeStr).Append("x").Append(jo_num[i]).ToString();
                            break;
                        case "jry":
                            int c = int.Parse(splitVal[1]);
                            int d = int.Parse(splitVal[2]);
                            GameManager.StringBuilderRemove();
                            // For "jry_c_d", the table name is built from c and row d is read from
                            // it. For example, "jry_2_5" reads row 5 of table jewelry_2.
                            string bundleFileName = GameManager.sb.Append("jewelry_").Append(c).ToString();
                            string jrName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(bundleFileName)[d];
                            GameManager.StringBuilderRemove();
                            rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(jrName).Append("x").Append(jo_num[i]).ToString();
                            break;
                        case "mbox":
                            string st = string.Empty;
                            int btype = int.Parse(splitVal[1]);
                            // The grade number maps to a letter: 0→C, 1→B, 2→A, 3→S, 4→SS. Any
                            // other number leaves st empty. The letter is then substituted into
                            // etc_string template 461 through StringChangeInput.
                            switch (btype)
                            {
                                case 0:
                                    st = "C";
                                    break;
                                case 1:
                                    st = "B";
                                    break;
                                case 2:
                                    st = "A";
                                    break;
                                case 3:
                                    st = "S";
                                    break;
                                case 4:
                                    st = "SS";
                                    break;
                            }
                            string[] inputArry = { st };
                            string changeStr = GameDatabase.GetInstance().StringChangeInput(GameDatabase.EtcStringLoad("etc_string", 461), inputArry);
                            rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(changeStr).Append("x").Append(jo_num[i]).ToString();
                            break;
						case "dbox":
							// For "dbox", any parts after the prefix are ignored; only label 463
							// and the count are shown.
							string etc_string = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[463];
							rewardType += GameManager.sb.Append(rewardType.Length != 0 ? "," : string.Empty).Append(etc_string).Append("x").Append(jo_num[i]).ToString();
							break;

                        default:
                            break;
                    }
                    break;
            }
        }
		// et_rewardStr stays empty, so the contents label is label 12 of etc_string followed
		// directly by the reward list.
		string et_rewardStr = string.Empty;
		GameManager.StringBuilderRemove();
		string et_intro = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[12];
		lab_contents.text = GameManager.sb.Append(et_intro).Append(et_rewardStr).Append(rewardType).ToString();
        // Whatever handles the button press reads the list position and the mail's r_idx back from
        // these two numbers.
        bm_GetReward.etcNumber = idx;
        bm_GetReward.etcNumber2 = r_idx;

        // The P_run state must exist on ani, otherwise the indexer gives no state and setting
        // speed throws.
        ani["P_run"].speed = 2f;
    }
}
