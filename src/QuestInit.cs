/*
 * Works out the display order of all quests and drives a recycling scroll list of QuestInfo rows.
 * OnEnableStart sorts quest indices into four groups: claimable, in progress, not started and
 * maxed. It joins them into list_sort in that order, enables the claim-all button when any quest
 * is claimable, and then reinitializes the panel. Each row the panel builds binds the quest at
 * list_sort[index] and is recorded in list_temp_QInfo by quest index. That lets
 * OnEnableStateRefresh redraw live rows without sorting again.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;

    [SerializeField]
    private UISprite dayQ_ButtonBg;
    [SerializeField]
    private UISprite allQ_ButtonBg;

    [SerializeField]
    private ButtonMng QuestAllGet;
    [SerializeField]
    private UISprite spr_QuestAllGet_bg;
    [SerializeField]
    private UILabel lab_QuestAllGet;

    /// <summary>
    /// Claimable quests, in ascending index order.
    /// </summary>
    private List<int> list_Qst_Comp = new List<int>();

    /*
     * Key, Value 를 가지는 Dictionary.
     * Qst_Progre_sort의 용도는 진행도에 따른 Quest번호 정렬.
     * */
    private Dictionary<int, float> list_Qst_Progre_sort = new Dictionary<int, float>();//목표수치 대비 진행수치의 비
    /// <summary>
    /// progres 정렬된 int형 list. List_sort로 넘기기 위함
    /// </summary>
    private List<int> list_progSort = new List<int>();

    private List<int> list_Qst_NoComp = new List<int>();
    private List<int> list_Qst_MaxComp = new List<int>();

    /// <summary>
    /// Final row order read by the panel's row callback. Its length equals QuestAllCnt because each
    /// quest goes into exactly one group.
    /// </summary>
    public List<int> list_sort = new List<int>();

    /// <summary>
    /// One slot per quest index, holding the row currently bound to that quest, or null.
    /// </summary>
    public List<QuestInfo> list_temp_QInfo = new List<QuestInfo>();

    private void OnEnable()
    {
        OnEnableStart();

        dayQ_ButtonBg.spriteName = "main-copy_61"; //버튼 ON/OFF
        allQ_ButtonBg.spriteName = "main3_07"; //edit //버튼 ON/OFF
    }

    public void OnEnableStart()
    {
        //리스트 정렬을 위해 Clear
        list_Qst_Comp.Clear();
        list_Qst_Progre_sort.Clear();
        list_progSort.Clear();
        list_Qst_NoComp.Clear(); //need
        list_Qst_MaxComp.Clear(); //need
        list_sort.Clear();

        for (int i = 0, j = GameDatabase.GetInstance().gInfoValue.QuestAllCnt; i < j; i++)
        {
            int currLevel = GameDatabase.GetInstance().gInfoValue.GetQuestLevel(i);
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string sb_idx_front = GameManager.sb.Append("qu_na").Append(i).ToString();
            long taskCount = GameDatabase.GetInstance().gInfoValue.GetQuestCount(i);
            int maxLevel = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[i]);


            // A level at max goes to the maxed group. Below max, a count at or past the goal is
            // claimable, a nonzero count is in progress, and zero is not started.
            if (currLevel < maxLevel)
            {
                long questDefalfValue = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb_idx_front.ToString())[currLevel]);
                double taskC = taskCount * 0.1f;
                double goalV = questDefalfValue * 0.1f;
                float uiPBarValue = (float)(taskC / goalV);
                if (taskCount >= questDefalfValue)
                {
                    list_Qst_Comp.Add(i);
                }
                else if (taskCount != 0)
                {
                    list_Qst_Progre_sort.Add(i, uiPBarValue);
                }
                else
                {
                    list_Qst_NoComp.Add(i);
                }
            }
            else
            {
                list_Qst_MaxComp.Add(i);
            }
        }

        //완료된 퀘스트 하나라도 있으면 모두수령 버튼 활성화
        if (list_Qst_Comp.Count > 0)
        {
            QuestAllGet.bt = ButtonTag.QuestAllGet;
            spr_QuestAllGet_bg.spriteName = "main3_07";
            lab_QuestAllGet.color = Color.white;
        }
        else
        {
            QuestAllGet.bt = ButtonTag.None;
            spr_QuestAllGet_bg.spriteName = "main-copy_61";
            lab_QuestAllGet.color = Color.gray;
        }

        //완료된 퀘스트 추가
        for (int i = 0; i < list_Qst_Comp.Count; i++)
        {
            list_sort.Add(list_Qst_Comp[i]);
        }

        //progressList 정렬
        //큰 값에서 작은 순서로 정렬된다
        //progressSorting 다시 리스트에 더해준다.
        List<KeyValuePair<int, float>> mylist
            = new List<KeyValuePair<int, float>>(list_Qst_Progre_sort);

        // The comparer swaps its arguments, so progress sorts from high to low: 0.8 before 0.5
        // before 0.1. List.Sort is unstable, so equal ratios may come out in any order.
        mylist.Sort((next, first) => first.Value.CompareTo(next.Value));
        for (int j = 0; j < mylist.Count; j++)
        {
            list_progSort.Add(mylist[j].Key);
        }

        for (int i = 0; i < list_progSort.Count; i++)
        {
            list_sort.Add(list_progSort[i]);
        }

        for (int i = 0; i < list_Qst_NoComp.Count; i++)
        {
            list_sort.Add(list_Qst_NoComp[i]);
        }

        for (int i = 0; i < list_Qst_MaxComp.Count; i++)
        {
            list_sort.Add(list_Qst_MaxComp[i]);
        }

        QuestListRefresh();
    }

    private void QuestListRefresh()
    {
        // Start is called directly to rebuild the rows in the new order, then the panel's
        // ResetPosition is called.
        Start();
        ud_panel2.ResetPosition();
    }

    /// <summary>
    /// 상시 업데이트 되는 TxtFileData를 리프레시 시켜줌.
    /// </summary>
    public void OnEnableStateRefresh()
    {
        for (int i = 0; i < list_temp_QInfo.Count; i++)
        {
            if (list_temp_QInfo[i] != null)
            {
                list_temp_QInfo[i].RefreshSetData();
            }
        }
    }

    /// <summary>
    /// 퀘스트 정보 초기 셋팅.
    /// </summary>
    private void Start()
    {
        // Rebuilt with one null per quest so the row callback can assign by IDXd. Quests whose
        // rows were never bound stay null, and OnEnableStateRefresh skips them.
        list_temp_QInfo.Clear();
        int cnt = GameDatabase.GetInstance().gInfoValue.QuestAllCnt;

        for (int i = 0; i < cnt; i++)
        {
            list_temp_QInfo.Add(null);
        }

        ud_panel2.Init
        (
            cnt,
            (item, index) =>
            {
                // index is a row position. list_sort turns it into a quest index, which SetData
                // stores in IDXd and which then picks the slot.
                QuestInfo mReturn = item.Target.GetComponent<QuestInfo>();
                mReturn.SetData(list_sort[index]);
                list_temp_QInfo[mReturn.IDXd] = mReturn;
            }
        );
    }
}
