/*
 * Builds the crafting list with held designs first and keeps a lookup from each design key to its
 * bound row, so the selected row's background can be highlighted.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingInit : MonoBehaviour {
  
  [SerializeField]
  private  UIDraggablePanel2 ud_panel2;

  public MakingSlotMng making_sm;


  [SerializeField]
  private int cnt;

  public List<int> haveMaking_CK = new List<int>();
  public List<int> noMaking_CK = new List<int>();

  // 리스트에 든 버블 관리

  public List<int> arrNum = new List<int>();
  public List<MakingInfo> arrMaking = new List<MakingInfo>();

  void Start()
  {
    MakingListStart();
  }

  /// <summary>
  /// Sorts design keys into held (field [1] above 0) followed by not held, each group in ascending
  /// key order. Example: counts 0, 2, 0, 1 for keys 0 to 3 give arrNum 1, 3, 0, 2.
  /// </summary>
  public void MakingListStart()
  {
    haveMaking_CK.Clear();
    noMaking_CK.Clear();
    arrNum.Clear();
    arrMaking.Clear();

    GameDatabase.GetInstance().OoraMakingValueDicIn();

    cnt = GameDatabase.GetInstance().UserDicCount("userData12");

    for(int i = 0; i < cnt; i++)
    {
      // arrMaking is indexed by design key, not by list position, so it gets one slot per key
      // before rows are bound.
      arrMaking.Add(null);

      string loadingData = GameDatabase.GetInstance().LoadMakingDicData(i);
      string[] dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(loadingData);

      if(int.Parse(dataArr_get[1]) > 0)
        haveMaking_CK.Add(i);
      else
        noMaking_CK.Add(i);
    }

    for(int i = 0; i < haveMaking_CK.Count; i++)
      arrNum.Add(haveMaking_CK[i]);

    for(int i = 0; i < noMaking_CK.Count; i++)
      arrNum.Add(noMaking_CK[i]);

    InitMaking();

    //MakingBg 검정칠
    MakingSelectBg();
    GameManager.making_popup.m_init.making_sm.MakingImteList();
  }

  void InitMaking()
  {
    // Only the first four list positions are bound and recorded in arrMaking, so all other entries
    // stay null.
    ud_panel2.Init(4, (item, index) => {
      if(index < 4)
      {
        MakingInfo sbt = item.Target.GetComponent<MakingInfo>();
        sbt.SetData(arrNum[index]);
        arrMaking[arrNum[index]] = sbt;
      }
      
    });
  }

  /// <summary>
  /// Needs at least four keys, and the first four must already be bound by InitMaking.
  /// </summary>
  public void MakingSelectBg()
  {
    if(arrMaking.Count > 0)
    {
      // Walks the first four bound rows and looks each one up in arrMaking by its design key.
      for(int i = 0; i < 4; i++)
      {
        if(making_sm.idx == arrNum[i])
          arrMaking[arrNum[i]].item_bg[0].spriteName = "POP-up-copy_45";
        else
          arrMaking[arrNum[i]].item_bg[0].spriteName = "POP-up-copy_34";
      }
    }
  }

  void OnDisable() {
    // -1 matches no design key, so every row gets the unselected background.
    making_sm.idx = -1;
    MakingSelectBg();
  }
}
