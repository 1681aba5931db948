/*
 * Routes a click on a city button to the matching action on GameManager's city manager, its popup
 * helpers or NetworkManager, picked by the city_bt tag set on this component. Every click is
 * ignored unless the internet is reachable and the component is enabled. Most branches forward the
 * cIdx, cCity, cLevel or city_idx values stored on this component. The free-item branch finds the
 * city's type and level in CityAbility's CityData, then either shows a full-capacity notice or
 * sends a network request, using the shared CityFreeItemGetState flag to block repeat clicks.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class CityButtonMng : MonoBehaviour
{
    /// <summary>
    /// Selects which switch branch OnClick runs.
    /// </summary>
    public CityButtonTag city_bt;
    /// <summary>
    /// Used by the upgrade tap, floor select and on/off branches, and matched against each CityData
    /// entry's c_idx in the free-item branch.
    /// </summary>
    public int city_idx;
    [SerializeField]
    private GameObject getObject;
    //층 지었을 때 추가되는 것
    public int cIdx;
    public int cCity;
    public int cLevel;

    void OnClick()
    {


        // When offline the click does nothing, and no message is shown from here.
        if(!NetworkManager.Instance.InternetReachability())
        {
            return;
        }

        if (enabled == false)
            return;

        switch (city_bt)
        {
            case CityButtonTag.None:
                {
                }
                break;


            case CityButtonTag.CityTapClose:
                {
                    GameManager.gm.POPUP_CLOSE(getObject);
                }
                break;
            case CityButtonTag.CityClose:
                {
                    GameManager.gm.UI_OriginalHome();
                    GameManager.gm.POPUP_TapList_CLOSE(getObject);
                }
                break;
                //구매
            case CityButtonTag.CityBuyTapFloorBuy:
                {
                    GameManager.CityMng.BuyFloor();
                }
                break;
            case CityButtonTag.CityFloorBuy:
                {
                    GameManager.CityMng.CityFloorBuy();
                    
                }
                break;
                //건물 짓기
            case CityButtonTag.CityBuildingCreateTap:
                {
                    GameManager.CityMng.CityBuildingCreateNotiTap();
                }
                break;
            case CityButtonTag.CityBuildingCreateNoti:
                {
                    GameManager.CityMng.CityFirstAddBuildingNoti(cIdx,cCity);
                }
                break;
            case CityButtonTag.CityBuildingCreate:
                {
                    GameManager.CityMng.CityFirstAddBuilding(cIdx, cCity);
                }
                break;
            //건물 허물기
            case CityButtonTag.CityBuildingDestructionNoti:
                {
                    // The building's current level is passed as the destruction value.
                    int destruction = cLevel;
                    GameManager.CityMng.CityDestructionNoti(cIdx,cCity,destruction);
                }
                break;
            case CityButtonTag.CityBuildingDestruction:
                {
                    // The destruction runs first, and then the popup held in getObject is closed.
                    GameManager.CityMng.CityDestruction();
                    GameManager.gm.POPUP_CLOSE(getObject);
                }
                break;
            case CityButtonTag.CityNowStateProgress:
                {
                    GameManager.CityMng.CityCreateProgressNoti();
                }
                break;
            //건물 업그레이드
            case CityButtonTag.CityBuildingUpgradeTap:
                {
                    GameManager.CityMng.CityBuildingUpgradeTap(city_idx);
                }
                break;
            case CityButtonTag.CityBuildingUpgrade:
                {
                    GameManager.CityMng.CityUpgrade(cIdx, cCity,cLevel);
                }
                break;
            //즉시완료
            case CityButtonTag.CityInstantCreateTap:
                {
                    GameManager.CityMng.CityInstantCreateNotiTap();
                }
                break;
            case CityButtonTag.CityUpgrade_pLack:
                {
                    // Each shortage case closes the upgrade popup before showing its notice text
                    // by id.
                    GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
                    GameManager.gm.NotiTextPopUp(103);
                }
                break;
            case CityButtonTag.CityUpgrade_sLack:
                {
                    GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
                    GameManager.gm.NotiTextPopUp(104);
                }
                break;
            case CityButtonTag.CityUpgrade_dLack:
                {
                    GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
                    // Unlike the other shortage notices, this one also attaches the
                    // DiamondBuyTapMove button tag.
                    GameManager.gm.NotiTextPopUp(73
                        ,null, ButtonTag.DiamondBuyTapMove);
                }
                break;
            case CityButtonTag.CityUpgrade_decoLack:
                {
                    GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
                    GameManager.gm.NotiTextPopUp(526);
                }
                break;
            case CityButtonTag.CityIdx:
                {
                    GameManager.CityMng.CityFloorSelect(city_idx);
                }
                break;
            case CityButtonTag.CityDetailInfo:
                {
                    GameManager.CityMng.CityInfoViewPopUp();
                }
                break;
            //무료 생산 받기
            case CityButtonTag.CityFreeItemGet:
                {
                    // The flag stays true while a request is outstanding, so a repeat click
                    // returns here without sending a second request.
                    if (GameManager.CityMng.CityFreeItemGetState)
                    {
                        return;
                    }

                    // If no CityData entry matches city_idx, tag stays 0 and the check near the
                    // end clears the flag again.
                    int tag = 0;
                    int citycityidx = 0;
                    int level = 0;
                    // The flag is set before the lookup, so every path that sends no request must
                    // clear it before leaving.
                    GameManager.CityMng.CityFreeItemGetState = true;
                    JSONArray Json = CityAbility.getInstance().CityData;
                    for(int i = 0; i < Json.Length;i++)
                    {
                        citycityidx = int.Parse(Json[i].Obj["c_idx"].Str);
                        if(citycityidx == city_idx)
                        {
                            tag = int.Parse(Json[i].Obj["c_city"].Str);
							level = int.Parse(Json[i].Obj["c_level"].Str);
                            break;
                        }
                    }

					int maxCount = CityAbility.getInstance().FreeProducedMaxCount(tag,level);
                    int count = CityAbility.getInstance().FreeProgucedCount(tag);

                    bool isNetwork = false;


                    // A count of -1 skips this whole block, isNetwork stays false, and the flag is
                    // reset below.
                    if (count != -1)
                    {
                        // For example, with maxCount 5 a count of 5 shows the full notice, while a
                        // count of 3 sends the update request.
                        if (count >= maxCount)
                        {
							//아이템 개수가 모두 찼음.
                            int itemCount = 0;
                            // Only tags 5 and 6 read a stored item count; any other tag reports 0.
                            switch (tag)
                            {
                               case 5:
                                    itemCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21",1));
                                    break;
                               case 6:
                                    itemCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 2));
                                    break;
                            }

                            int sendCount = CityAbility.getInstance().FreeProgucedCount(tag);
                            string sName = CityAbility.getInstance().FreeProducedName(tag);
                            // The notice arguments are, in order: the maximum, the item name, the
                            // stored item count and the produced count.
                            string[] arg = { maxCount.ToString(), sName, itemCount.ToString(), sendCount.ToString() };
                            GameManager.gm.NotiTextPopUp(527, arg, ButtonTag.PopUpCloseNoAction);

                            isNetwork = false;
                        }
                        else
                        {

                            // This is the only path that leaves CityFreeItemGetState set to true
                            // when OnClick returns.
                            NetworkManager.Instance.CityGetFreeItemUpdate(city_idx, tag);
                            isNetwork = true;
                        }

                        
                    }

                    // Clears the guard when no city matched or no request was sent.
                    if (tag == 0 || !isNetwork)
                    {
                        GameManager.CityMng.CityFreeItemGetState = false;
                        return;
                    }

                }
                break;
            case CityButtonTag.CityFreeProdPush:
                {
                    // Forwards the click to the info view's push toggle.
                    GameManager.CityMng.cInfoView.FpPushOnOff();
                }
                break;

            case CityButtonTag.CityGetList:
                {
                    // Asks NetworkManager to send the city list request.
                    NetworkManager.Instance.CityListSender();
                }
                break;


            case CityButtonTag.CityInsert:
                {
                    

                }
                break;
            case CityButtonTag.CityUpdate:
                {
                    

                }
                break;
            case CityButtonTag.CityDelete:
                {
                    

                }
                break;

            case CityButtonTag.CityOnOff:
                {

                    // Flips the stored value between 0 and 1; any other value is left as is.
                    int onoff = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff");
                    if (onoff == 0)
                    {
                        EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 1);
                    }
                    else if (onoff == 1)
                    {
                        EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 0);
                    }

                    // The city's ability toggle runs even when the stored value was neither 0 nor
                    // 1.
                    GameManager.CityMng.city_state[city_idx].City1_AbilityOnOff();
                }
                break;


        }

       
    }



}
