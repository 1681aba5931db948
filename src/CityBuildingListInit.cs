using UnityEngine;

/// <summary>
/// The list of buildings to build on a city floor (city_list): one row a building, a
/// CityBuildingCreateNoti button carrying it (cCity, from 1) and the floor (cIdx) that
/// CityManager.CityBuildingCreateNotiTap hands the list.
/// </summary>
public class CityBuildingListInit : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 ud_panel2;

	public void CityBuildingListSet(int cIdx)
	{
		string[] cityList = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list");
		ud_panel2.Init(cityList.Length, delegate(UIListItem item, int index)
		{
			CityButtonMng cbm = item.Target.GetComponent<CityButtonMng>();
			cbm.city_bt = CityButtonTag.CityBuildingCreateNoti;
			cbm.cIdx = cIdx;
			cbm.cCity = index + 1;
			item.Target.GetComponent<UILabel>().text = cityList[index];
		});
	}
}
