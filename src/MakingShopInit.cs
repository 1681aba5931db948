/*
 * Builds four design rows for the making shop and collects each bound MakingShopInfo in
 * tempMkDesignMsi. On every activation after the first, it reruns SetData on all collected rows so
 * that prices and button states follow the current slot-3 value.
 */
using UnityEngine;
using System.Collections.Generic;


public class MakingShopInit : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel2 ud_panel2;

    bool first = false;
    List<int> tempMkDesignNumber = new List<int>();
    public List<MakingShopInfo> tempMkDesignMsi = new List<MakingShopInfo>();

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so nothing is collected yet; only
    /// later activations refresh the rows.
    /// </summary>
    void OnEnable()
    {
        if (first)
        {
            SetDataRef();
        }
        first = true;
    }
    void Start()
    {
        for (int i = 0, j = 4; i < j; i++)
        {
            tempMkDesignNumber.Add(i);
        }
        StartSetData();
    }
    public void StartSetData()
    {
		int DesignCount = 4;
        ud_panel2.Init(DesignCount, delegate(UIListItem item, int index)
        {
            MakingShopInfo msi = item.Target.GetComponent<MakingShopInfo>();
            msi.SetData(index, "design");
            // Rows are appended in callback order. SetDataRef passes list position i as the design
            // index, so it relies on rows arriving in index order.
            tempMkDesignMsi.Add(msi);
        });
    }
    public void SetDataRef()
    {
        for (int i = 0, j = tempMkDesignMsi.Count; i < j; i++)
        {
            tempMkDesignMsi[i].SetData(i, "design");
        }
    }
}
