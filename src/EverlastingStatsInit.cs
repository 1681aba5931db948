/*
 * Builds the everlasting-stat scroll list and keeps its rows and the point counter up to date.
 * Init chooses which stat indices appear, in the fixed order of ListSort, sizes the panel, and
 * binds each list item to an EverlastingStatsInfo row that it records in temp.
 * EquipTapEverlastingRefresh then refreshes every recorded row and the counter, and OnEnable
 * rebuilds and refreshes only once the component has been initialized.
 */
using UnityEngine;
using System.Collections.Generic;
public class EverlastingStatsInit : MonoBehaviour {
    private UIPanel uPnel;

    [SerializeField]
    private string dataName;
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;
    public GameObject obj_decoInfo;

    [SerializeField]
    private List<EverlastingStatsInfo> temp = new List<EverlastingStatsInfo>();
    /// <summary>
    /// Display order of stat indices. Only these seven can appear, and 6 and 7 can be filtered out
    /// in Init.
    /// </summary>
    private int[] ListSort = { 7, 6, 8, 0, 1, 2, 3 };
    List<int> infoList = new List<int>();

    [SerializeField]
    private UILabel decoAllCnt;

    public bool et_everlOpenBool = false;
    bool init;

    public void Init()
    {
        infoList = new List<int>();
        for (int i = 0; i < ListSort.Length; i++)
        {
            switch (ListSort[i])
            {
                case 6:
                case 7:
                    // Indices 6 and 7 are listed only when TapLockCheck("dungeon", "check")
                    // returns true.
                    if (GameManager.gm.TapLockCheck("dungeon", "check"))
                        infoList.Add(ListSort[i]);
                    break;
                default:
                    infoList.Add(ListSort[i]);
                    break;
            }
        }

        int total = infoList.Count;

        // temp is padded with nulls so the bind callback can assign temp[index]. Slots that no
        // item has filled yet stay null and are skipped by EquipTapEverlastingRefresh.
        for (int i = 0; i < total; ++i)
            temp.Add(null);
        
        // The callback runs for each item the panel binds. It fills the row from infoList and
        // stores the script at the same position in temp.
        ud_panel2.Init(total, delegate (UIListItem item, int index)
        {
            var script = item.Target.GetComponent<EverlastingStatsInfo>();
            script.SetData(infoList[index]);
            temp[index] = script;
        });
        init = true;
        et_everlOpenBool = true;
        EverlastringCount();
        // The panel position is updated 0.05 seconds later, not right away.
        Invoke("UpdateCurrent", 0.05f);
    }

    void UpdateCurrent()
    {
        ud_panel2.UpdateCurrentPosition();
    }

    /// <summary>
    /// Every enable takes the panel. The first only sets init; later enables rebuild the list and
    /// refresh every row. Init also sets init, so if called first, the first enable rebuilds too.
    /// </summary>
    void OnEnable()
    {
        // uPnel is first assigned here, and EverlastringCount reads uPnel.alpha, so this must run
        // before the counter is updated.
        uPnel = GetComponent<UIPanel>();
        if (init)
        {
            Init();
            et_everlOpenBool = true;
            EquipTapEverlastingRefresh();
        }
        else {
            init = true;
        }
    }

    void OnDisable()
    {
        et_everlOpenBool = false;
    }

    public void EquipTapEverlastingRefresh()
    {
        for (int i = 0; i < temp.Count; ++i)
        {
            if (temp[i] != null)
            {
                temp[i].RefreshData();
            }
        }
        EverlastringCount();
    }

    /// <summary>
    /// Shows the balance at userData0 28 with group separators, for example 12345 as "12,345" under
    /// a comma-separator culture. obj_decoInfo is switched on only if it is inactive and the panel
    /// is fully opaque.
    /// </summary>
    public void EverlastringCount()
    {
        long dgcnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));

        GameManager.StringBuilderRemove();
        decoAllCnt.text = GameManager.sb.Append(string.Format("{0:n0}", dgcnt)).ToString();
        if (!obj_decoInfo.activeSelf)
        {
            if (uPnel.alpha == 1f)
                NGUITools.SetActive(obj_decoInfo, true);
        }
    }
}
