/*
 * Drives a floor-based city screen in an NGUI interface. It reads per-floor records (c_idx floor,
 * c_city building type, c_level level) from CityAbility's shared CityData JSON array and turns
 * them into floor sprites, map icons, a character animation, a bottom status panel and several
 * popups. Most player actions come in two steps: a tap method checks and consumes currency locally
 * and sends a NetworkManager request, and a separate public completion method then refreshes the
 * view. Pending targets between those steps sit in fields such as cityDelete_cIdx and up_cIdx, and
 * the selected floor sits in NowCityFloor, which nearly every method reads. Floors are numbered
 * from 1, so arrays indexed by floor leave slot 0 unused. FloorState rebuilds all floors from the
 * data, while CityFloorSelect switches the selection and updates buttons, character and panel for
 * one floor.
 */
using Boomlagoon.JSON;
using System;
using System.Collections;
using UnityEngine;

public class CityManager : MonoBehaviour
{
    /// <summary>
    /// Receives the selected floor in CityBuildingCreateNotiTap just before the building-list popup
    /// opens.
    /// </summary>
    [SerializeField]
    private CityBuildingListInit city_bInit;
    /// <summary>
    /// Character animation on the floor map; KhcAnimation plays the same clip name here and on
    /// nowStateBuilding_khc so both copies stay in step.
    /// </summary>
    public Animation ani_khc;
    /// <summary>
    /// Moved by KhcAnimation either to the floor button's position or to the matching khc_trnPos
    /// anchor.
    /// </summary>
    public Transform khcTrn;
    /// <summary>
    /// Per-floor character anchor, rebuilt on the first OnEnable as each floor button's local
    /// position shifted by (+5, +32); slot 0 keeps its default because floors start at 1.
    /// </summary>
    [SerializeField]
    private Vector2[] khc_trnPos;
    /// <summary>
    /// Floor buttons indexed by floor number; their length sets the size of city_state and
    /// khc_trnPos.
    /// </summary>
    public CityButtonMng[] city_bMng;
    /// <summary>
    /// CityState components taken from city_bMng on the first enable; index 0 is never filled, so
    /// loops over this array start at 1.
    /// </summary>
    public CityState[] city_state;
    /// <summary>
    /// Map icon per floor; CityBuildingState writes a "{type}-{section}" sprite name, or "No" for a
    /// floor without a building.
    /// </summary>
    [SerializeField]
    private UISprite[] cityIcon_building_state;
    /// <summary>
    /// Per-floor progress animation, also used by CityIdle to play idle clips on floors that are
    /// not selected.
    /// </summary>
    public Animation[] city_createProgress;
    /// <summary>
    /// Rotated children of the progress animations; MapCityCreateProgressStop zeroes their rotation
    /// after stopping the clip.
    /// </summary>
    public Transform[] city_createProgress_child;
    /// <summary>
    /// Selected floor, 1-based; OnEnable turns 0 into 1, and most lookups index arrays with this
    /// value.
    /// </summary>
    [SerializeField]
    private int NowCityFloor;
    /// <summary>
    /// Floor on which the success animation started; CreateSuccessAniStay compares it with the
    /// selected floor and then resets it to 0.
    /// </summary>
    [SerializeField]
    private int aniPlayFloor;
    [SerializeField]
    private int NowCityNumber;
    [SerializeField]
    private int NowCityLevel;
    /// <summary>
    /// Character positions in the bottom panel chosen by KhcAnimation: index 0 for P_building, 1
    /// for stay and bosssuccess, 2 for idle and bossfailed.
    /// </summary>
    [SerializeField]
    private Vector2[] trn_bottom_khc_pos = new Vector2[]
    {
        new Vector2(-4f, 7f),
        new Vector2(-4f, 42f),
        new Vector2(-12f, 7f)
    };
    /// <summary>
    /// Accessor for NowCityFloor; setting it alone changes no sprite, button or animation, so the
    /// view follows only after FloorState or CityFloorSelect.
    /// </summary>
    public int mNowCityFloor
    {
        get
        {
            return this.NowCityFloor;
        }
        set
        {
            this.NowCityFloor = value;
        }
    }
    public int mNowCityNumber
    {
        get
        {
            return this.NowCityNumber;
        }
        set
        {
            this.NowCityNumber = value;
        }
    }
    public int mNowCityLevel
    {
        get
        {
            return this.NowCityLevel;
        }
        set
        {
            this.NowCityLevel = value;
        }
    }
    /// <summary>
    /// Copies the selected floor, its building type and level into the info view, then opens the
    /// view only when a building exists; a type of 0, meaning an empty or unlisted floor, opens
    /// nothing.
    /// </summary>
    public void CityInfoViewPopUp()
    {
        int cIdx = this.mNowCityFloor;
        int num = this.CityBuildingNumber(this.mNowCityFloor);
        int num2 = this.CityBuildingLevel(cIdx);
        this.cInfoView.cIdx = cIdx;
        this.cInfoView.cCity = num;
        this.cInfoView.cLevel = num2;
        if (num > 0)
        {
            GameManager.gm.POPUP_OPEN(this.cInfoView.gameObject);
        }
        else if (num == 0)
        {
        }
    }
    /// <summary>
    /// Schedules a local notification for a free-producing building type. It returns at once unless
    /// CityAbility reports the type as free-producing, then looks for the first record of that type
    /// whose building exists and takes the value at index 6 of CityBuildingExistence's result,
    /// which is compared below with the server time.
    /// </summary>
    public void CityFreeProducPush(int cCity)
    {
        if (!CityAbility.getInstance().FreeProducedCity(cCity))
        {
            return;
        }
        long num = 0L;
        bool flag = false;
        JSONArray cityData = CityAbility.getInstance().CityData;
        for (int i = 0; i < cityData.Length; i++)
        {
            if (flag)
            {
                break;
            }
            // Records are matched by building type, not by floor, so the first existing building
            // of that type decides the time.
            int num2 = int.Parse(cityData[i].Obj["c_city"].Str);
            if (num2 == cCity)
            {
                object[] array = CityAbility.getInstance().CityBuildingExistence(num2);
                // A null existence result ends the search with flag still false, so the method
                // returns without scheduling.
                if (array == null)
                {
                    break;
                }
                if ((bool)array[0])
                {
                    num = (long)array[6];
                    flag = true;
                    break;
                }
            }
        }
        // Nothing is scheduled when no existing building of the type was found or its time is
        // zero.
        if (!flag || num == 0L)
        {
            return;
        }
        string text = string.Empty;
        // Types other than 5, 6 and 7 leave the prefix empty, so the body is only the shared
        // suffix text.
        switch (cCity)
        {
            case 5:
                text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[211];
                break;
            case 6:
                text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[212];
                break;
            case 7:
                text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[213];
                break;
        }
        // The title is the application's product name; the body joins the type text and shared
        // suffix through the shared GameManager.sb builder, which is cleared first so no earlier
        // text leaks in.
        string message = Application.productName;
        string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[214];
        GameManager.StringBuilderRemove();
        string message2 = GameManager.sb.Append(text).Append(str).ToString();
        long mSvTime = NetworkManager.Instance.mSvTime;
        // Only a time still ahead of the server time is scheduled. The delay adds timeJump, which
        // cycles 5, 10, 15, 5: server time 1000, target 1600 and timeJump 5 give 605, and timeJump
        // becomes 10. The building type doubles as the notification id, which CityDestruction uses
        // to cancel it.
        if (mSvTime < num)
        {
            long num3 = num - mSvTime + (long)this.timeJump;
            LocalNotification.SendNotification(cCity, num3, message, message2, new Color32(255, 68, 68, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
            if (this.timeJump >= 15)
            {
                this.timeJump = 5;
                return;
            }
            this.timeJump += 5;
        }
    }
    /// <summary>
    /// The very first enable only builds the per-floor arrays and shows the first-building buttons,
    /// because first is set true only at the end of that branch; every later enable takes the
    /// refresh branch instead.
    /// </summary>
    private void OnEnable()
    {
        // Floors are 1-based, so a zero selection falls back to floor 1.
        if (this.mNowCityFloor == 0)
        {
            this.mNowCityFloor = 1;
        }
        if (this.first)
        {
            this.CityFreeItemGetState = false;
            // Both DataRefresh calls run before FloorState, which then reads CityData to rebuild
            // the floors.
            CityAbility.getInstance().DataRefresh(8, -1);
            CityAbility.getInstance().DataRefresh(9, -1);
            this.FloorState("default");
            // Each later enable starts another CityIdle loop.
            base.StartCoroutine(this.CityIdle());
            return;
        }
        if (!this.first)
        {
            // Both arrays are sized from city_bMng and filled from index 1, leaving slot 0 null or
            // default.
            this.city_state = new CityState[this.city_bMng.Length];
            this.khc_trnPos = new Vector2[this.city_bMng.Length];
            for (int i = 1; i < this.city_bMng.Length; i++)
            {
                this.city_state[i] = this.city_bMng[i].GetComponent<CityState>();
                // Example: a floor button at local (100, 200) gives a character anchor of (105,
                // 232).
                Vector2 vector = new Vector2(this.city_bMng[i].transform.localPosition.x + 5f, this.city_bMng[i].transform.localPosition.y + 32f);
                this.khc_trnPos[i] = vector;
            }
            this.first = true;
            // Floor 1's sprite becomes the current one so the next CityFloorSelect can restore its
            // unselected look.
            this.city_now_floor = this.city_floor[1];
            this.CityMainButtom_FloorFirstBuilding();
        }
    }
    /// <summary>
    /// Every 3 seconds gives each floor that has a building (nowCity), is not under construction
    /// and is not the selected floor a 30 percent chance to play one of the two idle clips.
    /// Range(0, 100) yields 0 to 99, so values 0 to 29 pass. The loop continues by starting a fresh
    /// coroutine rather than looping in place.
    /// </summary>
    private IEnumerator CityIdle()
    {
        yield return new WaitForSeconds(3f);
        for (int i = 1; i < this.city_state.Length; i++)
        {
            if (this.city_state[i].nowCity && !this.city_state[i].createBool)
            {
                if (this.NowCityFloor != i)
                {
                    int num = UnityEngine.Random.Range(0, 100);
                    if (num < 30)
                    {
                        this.city_createProgress[i].Play(this.cityIdleAniStr[UnityEngine.Random.Range(0, this.cityIdleAniStr.Length)]);
                    }
                }
            }
        }
        base.StartCoroutine(this.CityIdle());
        yield break;
    }
    /// <summary>
    /// Lets GameManager update its city notice each time this component is disabled.
    /// </summary>
    private void OnDisable()
    {
        GameManager.gm.CityNotice();
    }
    /// <summary>
    /// Rebuilds every floor's sprite and map icon from CityData, then picks the character animation
    /// and bottom panel for the selected floor. Mode "default" first refreshes every CityState and,
    /// for a finished building, reselects the floor; mode "upFinish" instead clears the upgrade
    /// button and plays the success animation.
    /// </summary>
    public void FloorState(string floorRefType = "default")
    {
        JSONArray cityData = CityAbility.getInstance().CityData;
        int cIdx = 0;
        int num = 0;
        int num2 = 0;
        bool flag = false;
        bool flag2 = false;
        // Without data every floor is shown as unbought.
        if (cityData == null)
        {
            for (int i = 1; i < this.city_floor.Length; i++)
            {
                this.city_floor[i].spriteName = "floor_buy_no";
            }
        }
        else
        {
            if (floorRefType == "default")
            {
                for (int j = 1; j < this.city_state.Length; j++)
                {
                    this.city_state[j].CityStateInfo();
                }
            }
            // Stays "bossfailed" unless a record for the selected floor is found, which marks that
            // floor as bought.
            string text = "bossfailed";
            for (int k = 0; k < cityData.Length; k++)
            {
                // Floor sprites are set only for floors present in the data; a floor without a
                // record keeps whatever sprite it had.
                cIdx = int.Parse(cityData[k].Obj["c_idx"].Str);
                if (cIdx == this.mNowCityFloor)
                {
                    num = int.Parse(cityData[k].Obj["c_city"].Str);
                    num2 = int.Parse(cityData[k].Obj["c_level"].Str);
                }
                for (int l = 1; l < this.city_floor.Length; l++)
                {
                    if (l == cIdx)
                    {
                        if (cIdx == l)
                        {
                            if (this.mNowCityFloor == cIdx)
                            {
                                text = "stay";
                                this.city_floor[l].spriteName = "floor_buy_yes_select";
                            }
                            else
                            {
                                this.city_floor[l].spriteName = "floor_buy_yes";
                            }
                        }
                        else
                        {
                            this.city_floor[l].spriteName = "floor_buy_no";
                        }
                        break;
                    }
                }
            }
            this.CityBuildingState();
            // flag records that the selected floor's building is under construction and flag2 that
            // the floor is bought; both are passed on to BottomSelectCityState.
            if (this.mNowCityFloor > 0)
            {
                // Unbought floor plays the failure animation, a bought empty floor (type 0) idles,
                // and a floor with a building shows construction, stay or success depending on
                // createBool and the mode.
                if (text == "bossfailed")
                {
                    this.KhcAnimation(text);
                    flag2 = false;
                }
                else if (num == 0)
                {
                    this.KhcAnimation("idle");
                    flag2 = true;
                }
                else if (num > 0)
                {
                    flag2 = true;
                    if (this.city_state[this.mNowCityFloor].createBool)
                    {
                        flag = true;
                        this.KhcAnimation("P_building");
                        this.CityFloorSelect(this.mNowCityFloor, false);
                    }
                    else if (floorRefType == "default")
                    {
                        this.KhcAnimation("stay");
                        GameManager.CityMng.CityFloorSelect(this.mNowCityFloor, false);
                    }
                    else if (floorRefType == "upFinish")
                    {
                        // With "upFinish" the floor is not reselected here; CreateSuccessAniStay
                        // does that after the 1.5 second delay started by the bosssuccess
                        // animation.
                        this.CityMainButtom_None();
                        this.KhcAnimation("bosssuccess");
                    }
                }
            }
        }
        if (this.mNowCityFloor > 0)
        {
            this.BottomSelectCityState(cIdx, num, num2, flag, flag2);
        }
    }
    /// <summary>
    /// Leaves the upgrade popup button with no action and clears the main button's text.
    /// </summary>
    private void CityMainButtom_None()
    {
        this.cbm_upgrade.city_bt = CityButtonTag.None;
        this.Label_instant_create.text = string.Empty;
    }
    /// <summary>
    /// Sets the main button to start a first building on a bought empty floor and hides the
    /// demolish button.
    /// </summary>
    private void CityMainButtom_FloorFirstBuilding()
    {
        this.CreateOrFloorBuy.city_bt = CityButtonTag.CityBuildingCreateTap;
        this.Icon_CreateOrFloor.spriteName = "b_city_create";
        this.Icon_CreateOrFloor.MakePixelPerfect();
        this.Label_instant_create.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[269].Replace("\\n", "\n");
        this.b_CityDelete.city_bt = CityButtonTag.None;
        this.b_CityDeletePrice.text = string.Empty;
        NGUITools.SetActive(this.b_CityDelete.gameObject, false);
    }
    /// <summary>
    /// Sets the main button to instant completion, with the price from CityInstanCreatePrice
    /// substituted into a text template, and hides the demolish button.
    /// </summary>
    private void CityMainButtom_InstanUpgrade(int cIdx, int cCity, int cLevel)
    {
        string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[178].Replace("\\n", "\n");
        int num = this.CityInstanCreatePrice(cIdx, cCity, cLevel);
        string[] array = new string[]
        {
            num.ToString()
        };
        string text2 = GameDatabase.GetInstance().StringChangeInput(text, array);
        this.Label_instant_create.text = text2;
        this.CreateOrFloorBuy.city_bt = CityButtonTag.CityInstantCreateTap;
        this.Icon_CreateOrFloor.spriteName = "diamond_small";
        this.Icon_CreateOrFloor.MakePixelPerfect();
        this.b_CityDelete.city_bt = CityButtonTag.None;
        this.b_CityDeletePrice.text = string.Empty;
        NGUITools.SetActive(this.b_CityDelete.gameObject, false);
    }
    /// <summary>
    /// Sets the main button to upgrade and arms the demolish button with the floor's index, type
    /// and level; its label shows the price from CityDeletePrice.
    /// </summary>
    private void CityMainButtom_Upgrade(int cIdx)
    {
        this.CreateOrFloorBuy.city_bt = CityButtonTag.CityBuildingUpgradeTap;
        this.Icon_CreateOrFloor.spriteName = "b_city_upgrade";
        this.Icon_CreateOrFloor.MakePixelPerfect();
        this.Label_instant_create.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[267].Replace("\\n", "\n");
        int cCity = this.CityBuildingNumber(cIdx);
        int cLevel = this.CityBuildingLevel(cIdx);
        this.b_CityDelete.cIdx = cIdx;
        this.b_CityDelete.cCity = cCity;
        this.b_CityDelete.cLevel = cLevel;
        this.b_CityDelete.city_bt = CityButtonTag.CityBuildingDestructionNoti;
        string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[200].Replace("\\n", "\n");
        string[] array = new string[]
        {
            this.CityDeletePrice().ToString()
        };
        this.b_CityDeletePrice.text = GameDatabase.GetInstance().StringChangeInput(text, array);
        NGUITools.SetActive(this.b_CityDelete.gameObject, true);
    }
    /// <summary>
    /// Sets the main button to buy the selected unbought floor and hides the demolish button.
    /// </summary>
    private void CityMainButtom_EmptyFloorBuy()
    {
        this.CreateOrFloorBuy.city_bt = CityButtonTag.CityFloorBuy;
        this.Icon_CreateOrFloor.spriteName = "b_city_buy";
        this.Icon_CreateOrFloor.MakePixelPerfect();
        this.Label_instant_create.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[268].Replace("\\n", "\n");
        this.b_CityDelete.city_bt = CityButtonTag.None;
        this.b_CityDeletePrice.text = string.Empty;
        NGUITools.SetActive(this.b_CityDelete.gameObject, false);
    }
    /// <summary>
    /// Computes the instant-completion price: the state's mCity_svTim (or 1 when the floor is not
    /// building) is cut to whole units of 60 by integer division, multiplied by the level's rate in
    /// city_inst_timrPric, rounded up and raised to at least 1. Example: level 3 and 150 give 150 /
    /// 60 = 2, 2 × 0.8 = 1.6, price 2. Any value under 60 yields 0 and so the minimum of 1. cLevel
    /// becomes a 0-based index, so it must lie in 1 to 10.
    /// </summary>
    private int CityInstanCreatePrice(int cIdx, int cCity, int cLevel)
    {
        cLevel--;
        int num = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_instant_price")[cLevel]));
        int num2 = 1;
        if (this.city_state[cIdx].createBool)
        {
            num2 = (int)this.city_state[cIdx].mCity_svTim;
        }
        int num3 = (int)Math.Ceiling((double)((float)(num2 / 60) * this.city_inst_timrPric[cLevel]));
        if (num3 <= 0)
        {
            num3 = 1;
        }
        return num3;
    }
    /// <summary>
    /// Moves the selection to sel_cIdx: the previous floor's sprite drops to its unselected
    /// variant, the new one gets the selected variant for its ownership, and buttons, character and
    /// bottom panel follow. While the success animation plays, the call stops after hiding the
    /// notice and showing the main button; CreateSuccessAniStay calls it again after its delay.
    /// </summary>
    public void CityFloorSelect(int sel_cIdx, bool floorUpdateEnd = false)
    {
        NGUITools.SetActive(this.city_state[sel_cIdx].CreateNotice, false);
        if (!this.CreateOrFloorBuy.gameObject.activeSelf)
        {
            NGUITools.SetActive(this.CreateOrFloorBuy.gameObject, true);
        }
        if (this.ani_khc.IsPlaying("bosssuccess"))
        {
            return;
        }
        // createBool is read before the selection changes and passed to the bottom panel as the
        // construction flag.
        bool createBool = this.city_state[sel_cIdx].createBool;
        bool flag = this.SelectFloorState(sel_cIdx);
        // The previous sprite is restored using the old mNowCityFloor, so this step has to come
        // before the assignment below.
        if (this.city_now_floor != null)
        {
            if (this.SelectFloorState(this.mNowCityFloor))
            {
                this.city_now_floor.spriteName = "floor_buy_yes";
            }
            else
            {
                this.city_now_floor.spriteName = "floor_buy_no";
            }
        }
        this.mNowCityFloor = sel_cIdx;
        this.city_now_floor = this.city_floor[sel_cIdx];
        string animName = string.Empty;
        if (!flag)
        {
            this.city_now_floor.spriteName = "floor_buy_no_select";
            animName = "bossfailed";
        }
        else
        {
            animName = "stay";
            this.city_now_floor.spriteName = "floor_buy_yes_select";
        }
        this.CityFloorBuyTap(sel_cIdx, flag);
        int cCity = this.CityBuildingNumber(sel_cIdx);
        int cLevel = this.CityBuildingLevel(sel_cIdx);
        this.BottomSelectCityState(sel_cIdx, cCity, cLevel, createBool, flag);
    }
    /// <summary>
    /// Picks the main button from the floor's state and stops both progress animations in every
    /// case: an unbought floor gets the buy button, a bought floor with type and level 0 the
    /// first-building button, and anything else the upgrade button.
    /// </summary>
    public void CityFloorBuyTap(int cIdx, bool buy_state)
    {
        this.Label_instant_create.text = string.Empty;
        if (!buy_state)
        {
            this.CityMainButtom_EmptyFloorBuy();
            this.KhcAnimation("bossfailed");
            this.BottomCityCreateProgressStop();
            this.MapCityCreateProgressStop(cIdx);
        }
        else
        {
            int num = this.CityBuildingNumber(cIdx);
            int num2 = this.CityBuildingLevel(cIdx);
            if (num == 0 && num2 == 0)
            {
                this.CityMainButtom_FloorFirstBuilding();
                this.CreateOrFloorBuy.city_idx = cIdx;
                this.KhcAnimation("idle");
                this.BottomCityCreateProgressStop();
                this.MapCityCreateProgressStop(cIdx);
            }
            else
            {
                this.CityMainButtom_Upgrade(cIdx);
                this.CreateOrFloorBuy.city_idx = cIdx;
                this.BottomCityCreateProgressStop();
                this.MapCityCreateProgressStop(cIdx);
                this.KhcAnimation("stay");
            }
        }
        this.Icon_CreateOrFloor.MakePixelPerfect();
    }
    /// <summary>
    /// Builds a building's ability text by filling the type's city_info template with values from
    /// the level's row in the "city_ability_{type-1}" table. Level 0 is treated as level 1, and
    /// cCity must be at least 1 because both tables are indexed by cCity-1. Template slots that a
    /// type does not set stay null in the array.
    /// </summary>
    public string ReturnCityAbility(int cIdx, int cCity, int cLevel)
    {
        if (cLevel == 0)
        {
            cLevel++;
        }
        string txtFileData = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_info")[cCity - 1];
        string[] array = new string[3];
        GameManager.StringBuilderRemove();
        string key = GameManager.sb.Append("city_ability_").Append(cCity - 1).ToString();
        string txtFileData2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(key)[cLevel - 1];
        switch (cCity)
        {
            // Type 1 passes a base number, the raw percentage and the rounded share: base 500 with
            // "20" gives 500 × 0.2 = 100.
            case 1:
                {
                    int num = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
                    float num2 = float.Parse(txtFileData2) * 0.01f;
                    int num3 = Mathf.RoundToInt((float)num * num2);
                    array[0] = num.ToString();
                    array[1] = txtFileData2;
                    array[2] = num3.ToString();
                    break;
                }
            case 2:
                {
                    // Type 2 adds 1 to the table value, so "3" shows 4.
                    int num4 = 1 + int.Parse(txtFileData2);
                    array[0] = num4.ToString();
                    break;
                }
            case 3:
                {
                    // Type 3 subtracts the table value from 30, so "5" shows 25.
                    int num5 = 30 - int.Parse(txtFileData2);
                    array[0] = num5.ToString();
                    break;
                }
            case 4:
                array[0] = txtFileData2;
                break;
            case 5:
                array[0] = txtFileData2;
                // Types 5 and 6 also pass their maximum free-production count as the second value.
                array[1] = CityAbility.getInstance().FreeProducedMaxCount(cCity, cLevel).ToString();
                break;
            case 6:
                array[0] = txtFileData2;
                array[1] = CityAbility.getInstance().FreeProducedMaxCount(cCity, cLevel).ToString();
                break;
            case 7:
                array[0] = txtFileData2;
                break;
            case 8:
                array[0] = txtFileData2;
                break;
            case 9:
                array[0] = txtFileData2;
                break;
            case 10:
                array[0] = txtFileData2;
                break;
            case 11:
                array[0] = txtFileData2;
                break;
            case 12:
                array[0] = txtFileData2;
                break;
            case 13:
                {
                    // Type 13 turns a fraction into a whole percentage by truncation, so "0.5"
                    // shows 50.
                    int num6 = (int)(float.Parse(txtFileData2) * 100f);
                    array[0] = num6.ToString();
                    break;
                }
            case 14:
                array[0] = txtFileData2;
                break;
        }
        string result = GameDatabase.GetInstance().StringChangeInput(txtFileData, array);
        return result;
    }
    /// <summary>
    /// Fills the bottom panel for one floor. With a building, the name reads "Lv{level}, {name}"
    /// plus a suffix while building, the ability text goes to the ability label when cityState is
    /// true and to the progress label otherwise, and the sprite is "{type}-{section}". Without a
    /// building, text and sprite depend on whether the floor is bought, and the unbought case
    /// raises the sprite depth to 70.
    /// </summary>
    private void BottomSelectCityState(int cIdx, int cCity, int cLevel, bool cityState, bool cityFloorBuy)
    {
        if (cCity > 0)
        {
            string text = string.Empty;
            if (cityState && cCity > 0)
            {
                text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[173];
                this.nowProgName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[175];
                this.city_bottom_ability.text = this.ReturnCityAbility(cIdx, cCity, cLevel).Replace("\\n", "\n");
            }
            else
            {
                this.nowProgName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[174];
                this.city_progressTime.text = this.ReturnCityAbility(cIdx, cCity, cLevel).Replace("\\n", "\n");
                this.city_bottom_ability.text = string.Empty;
            }
            string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1];
            GameManager.StringBuilderRemove();
            this.nowProgLvName.text = GameManager.sb.Append("Lv").Append(cLevel).Append(", ").Append(value).Append(text).ToString();
            this.city_bottom_level.text = cLevel.ToString();
            int num = CityAbility.getInstance().CityBuildingChangeLevelSection(cCity, cLevel);
            GameManager.StringBuilderRemove();
            // Example: type 3 at a level that falls in section 2 shows sprite "3-2".
            this.nowCityBuilding.spriteName = GameManager.sb.Append(cCity).Append("-").Append(num).ToString();
            this.nowCityBuilding.depth = 9;
        }
        else
        {
            // A type-0 floor passed as under construction matches neither case and keeps its
            // earlier labels, apart from nowProgName.
            if (cCity == 0 && !cityState && !cityFloorBuy)
            {
                this.nowProgLvName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[184];
                this.city_bottom_level.text = string.Empty;
                this.city_bottom_ability.text = string.Empty;
                this.nowCityBuilding.spriteName = "floor_popup_bird";
                this.nowCityBuilding.depth = 70;
                this.city_progressTime.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[176];
            }
            else if (cCity == 0 && !cityState && cityFloorBuy)
            {
                this.nowProgLvName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[185];
                this.city_bottom_level.text = string.Empty;
                this.city_bottom_ability.text = string.Empty;
                this.nowCityBuilding.spriteName = "No";
                this.nowCityBuilding.depth = 9;
                this.city_progressTime.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[177];
            }
            this.nowProgName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[174];
        }
        this.nowCityBuilding.MakePixelPerfect();
    }
    /// <summary>
    /// Formats city_nTime as hh:mm:ss below one day and as a day count plus hh:mm:ss from one day
    /// on. Example: 3725 gives 01:02:05. For 90061, 90061 / 86400 = 1 day, the remaining 3661 holds
    /// 1 hour, and 61 seconds give 1 minute and 1 second, so 1 day then 01:01:01. Below one day the
    /// hours come straight from city_nTime / 3600, so they never exceed 23.
    /// </summary>
    public void CityProgress(long city_nTime, long city_eTime)
    {
        double num = (double)city_nTime * 0.1000000014901161;
        double num2 = (double)city_eTime * 0.1000000014901161;
        int num3 = (int)(city_nTime / 86400L);
        int num4 = (int)(city_nTime % 3600L / 60L);
        int num5 = (int)(city_nTime % 60L);
        if (num3 == 0)
        {
            int num6 = (int)(city_nTime / 3600L);
            this.city_progressTime.text = string.Format("{0:00}:{1:00}:{2:00}", num6, num4, num5);
        }
        else
        {
            int num7 = (int)(city_nTime % 86400L / 3600L);
            this.city_progressTime.text = string.Format("{0}일:{1:00}:{2:00}:{3:00}", new object[]
            {
                num3,
                num7,
                num4,
                num5
            });
        }
    }
    /// <summary>
    /// Updates each floor's map icon from CityData; records whose c_idx lies outside 1 to
    /// city_floor.Length-1 are ignored.
    /// </summary>
    private void CityBuildingState()
    {
        JSONArray cityData = CityAbility.getInstance().CityData;
        for (int i = 0; i < cityData.Length; i++)
        {
            int num = int.Parse(cityData[i].Obj["c_idx"].Str);
            for (int j = 1; j < this.city_floor.Length; j++)
            {
                if (num == j)
                {
                    int num2 = int.Parse(cityData[i].Obj["c_city"].Str);
                    if (num2 > 0)
                    {
                        int cLevel = int.Parse(cityData[i].Obj["c_level"].Str);
                        int num3 = CityAbility.getInstance().CityBuildingChangeLevelSection(num2, cLevel);
                        GameManager.StringBuilderRemove();
                        this.cityIcon_building_state[j].spriteName = GameManager.sb.Append(num2).Append("-").Append(num3).ToString();
                    }
                    else if (num2 == 0)
                    {
                        this.cityIcon_building_state[j].spriteName = "No";
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Plays one character clip on both the map and the bottom-panel character. The first switch
    /// picks speed, wrap mode and map position: the floor button for idle, bossfailed and
    /// P_building, and the khc_trnPos anchor for stay and bosssuccess. The second switch picks the
    /// bottom-panel position from trn_bottom_khc_pos. A name not listed plays with loop, speed 1,
    /// map position zero and the bottom position left as it was.
    /// </summary>
    public void KhcAnimation(string aName)
    {
        WrapMode wrapMode = WrapMode.Loop;
        float speed = 1f;
        Vector3 localPosition = Vector3.zero;
        switch (aName)
        {
            case "idle":
                speed = 2f;
                wrapMode = WrapMode.Loop;
                localPosition = this.city_bMng[this.mNowCityFloor].transform.localPosition;
                break;
            case "stay":
                speed = 2f;
                wrapMode = WrapMode.Loop;
                localPosition = this.khc_trnPos[this.mNowCityFloor];
                break;
            case "bossfailed":
                speed = 1f;
                wrapMode = WrapMode.Once;
                localPosition = this.city_bMng[this.mNowCityFloor].transform.localPosition;
                break;
            case "P_building":
                speed = 1f;
                wrapMode = WrapMode.Loop;
                localPosition = this.city_bMng[this.mNowCityFloor].transform.localPosition;
                break;
            // bosssuccess plays once and schedules CreateSuccessAniStay in 1.5 seconds,
            // remembering the floor so that the follow-up is dropped if the selection moves.
            case "bosssuccess":
                this.aniPlayFloor = this.mNowCityFloor;
                speed = 1f;
                wrapMode = WrapMode.Once;
                localPosition = this.khc_trnPos[this.mNowCityFloor];
                base.Invoke("CreateSuccessAniStay", 1.5f);
                break;
        }
        switch (aName)
        {
            case "idle":
                {
                    Vector3 vector = this.trn_bottom_khc_pos[2];
                    this.trn_StateBuilding_khc.localPosition = vector;
                    break;
                }
            case "stay":
                {
                    Vector3 vector = this.trn_bottom_khc_pos[1];
                    this.trn_StateBuilding_khc.localPosition = vector;
                    break;
                }
            case "bossfailed":
                {
                    Vector3 vector = this.trn_bottom_khc_pos[2];
                    this.trn_StateBuilding_khc.localPosition = vector;
                    break;
                }
            case "P_building":
                {
                    Vector3 vector = this.trn_bottom_khc_pos[0];
                    this.trn_StateBuilding_khc.localPosition = vector;
                    break;
                }
            case "bosssuccess":
                {
                    this.aniPlayFloor = this.mNowCityFloor;
                    Vector3 vector = this.trn_bottom_khc_pos[1];
                    this.trn_StateBuilding_khc.localPosition = vector;
                    base.Invoke("CreateSuccessAniStay", 1.5f);
                    break;
                }
        }
        // Wrap mode and speed are set on the clip's state right after Play, so they apply to the
        // clip that has just started.
        this.ani_khc.Play(aName);
        this.ani_khc[aName].wrapMode = wrapMode;
        this.ani_khc[aName].speed = speed;
        this.khcTrn.transform.localPosition = localPosition;
        this.nowStateBuilding_khc.Play(aName);
        this.nowStateBuilding_khc[aName].wrapMode = wrapMode;
        this.nowStateBuilding_khc[aName].speed = speed;
    }
    /// <summary>
    /// Follow-up of the success animation: switches to stay and reselects the floor only if the
    /// component is still enabled and the selection has not moved to another floor, then clears
    /// aniPlayFloor.
    /// </summary>
    private void CreateSuccessAniStay()
    {
        if (base.enabled && this.mNowCityFloor == this.aniPlayFloor)
        {
            this.KhcAnimation("stay");
            this.CityFloorSelect(this.mNowCityFloor, false);
            this.aniPlayFloor = 0;
        }
    }
    /// <summary>
    /// A floor counts as bought when any CityData record carries its index; no data gives false.
    /// </summary>
    public bool SelectFloorState(int sel_cIdx)
    {
        JSONArray cityData = CityAbility.getInstance().CityData;
        if (cityData != null)
        {
            for (int i = 0; i < cityData.Length; i++)
            {
                int num = int.Parse(cityData[i].Obj["c_idx"].Str);
                if (num == sel_cIdx)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Building type of the first record for the floor, or 0 when there is no record or no data, so
    /// 0 covers both unbought and empty floors.
    /// </summary>
    public int CityBuildingNumber(int sel_cIdx)
    {
        JSONArray cityData = CityAbility.getInstance().CityData;
        if (cityData != null)
        {
            for (int i = 0; i < cityData.Length; i++)
            {
                int num = int.Parse(cityData[i].Obj["c_idx"].Str);
                if (num == sel_cIdx)
                {
                    int result = int.Parse(cityData[i].Obj["c_city"].Str);
                    return result;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Level of the first record for the floor, with the same 0 fallback as CityBuildingNumber.
    /// </summary>
    public int CityBuildingLevel(int sel_cIdx)
    {
        JSONArray cityData = CityAbility.getInstance().CityData;
        if (cityData != null)
        {
            for (int i = 0; i < cityData.Length; i++)
            {
                int num = int.Parse(cityData[i].Obj["c_idx"].Str);
                if (num == sel_cIdx)
                {
                    int result = int.Parse(cityData[i].Obj["c_level"].Str);
                    return result;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Finishes the selected floor's construction at once. A floor not under construction gets a
    /// notice, with Mathf.Max keeping the name index at 0 for type 0. A price above the value read
    /// from userData0 entry 44 opens the notice tagged DiamondBuyTapMove. Otherwise the price is
    /// consumed locally, the main button is set to no action so a second tap does nothing, and the
    /// server request is sent; CityInstanSuccess is the matching completion method.
    /// </summary>
    public void CityInstantCreate()
    {
        int num = this.mNowCityFloor;
        int num2 = this.CityBuildingNumber(this.mNowCityFloor);
        int num3 = this.CityBuildingLevel(this.mNowCityFloor);
        if (!this.city_state[num].createBool)
        {
            string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[Mathf.Max(num2 - 1, 0)];
            string[] addParam = new string[]
            {
                num3.ToString(),
                value
            };
            GameManager.gm.NotiTextPopUp(181, addParam, ButtonTag.TapCloseButton, false);
            return;
        }
        int num4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
        int num5 = this.CityInstanCreatePrice(num, num2, num3);
        if (num5 > num4)
        {
            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
            return;
        }
        GameManager.gm.LoadingOpen("null");
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, num5, 0, true);
        this.Icon_CreateOrFloor.spriteName = "b_city_upgrade";
        this.Icon_CreateOrFloor.MakePixelPerfect();
        this.CreateOrFloorBuy.city_bt = CityButtonTag.None;
        NetworkManager.Instance.CityUpdateSender(num, num2, num3, "instantUp");
    }
    /// <summary>
    /// Completes an instant build: marks the floor's state done, rebuilds all floors in "upFinish"
    /// mode so the success animation plays, refreshes the free-production info of the selected
    /// floor, then closes the loading screen and the upgrade popup.
    /// </summary>
    public void CityInstanSuccess(int target_cIdx)
    {
        int i = 0;
        int num = 0;
        int num2 = 0;
        JSONArray cityData = CityAbility.getInstance().CityData;
        for (int j = 0; j < cityData.Length; j++)
        {
            int num3 = int.Parse(cityData[j].Obj["c_idx"].Str);
            if (num3 == target_cIdx)
            {
                num2 = int.Parse(cityData[j].Obj["c_city"].Str);
                i = int.Parse(cityData[j].Obj["c_level"].Str);
                num = num3;
                break;
            }
        }
        this.city_state[num].InstanSuccess();
        this.FloorState("upFinish");
        // The loop only acts when k reaches the selected floor, so it refreshes that single state
        // when the floor is in range.
        for (int k = 1; k < this.city_state.Length; k++)
        {
            if (k == this.mNowCityFloor)
            {
                this.city_state[k].FreeProducedInfo();
                break;
            }
        }
        GameManager.gm.LoadingClose();
        GameManager.gm.POPUP_CLOSE(this.buildingUpgrade, 0);
    }
    /// <summary>
    /// Both arguments are ignored; every floor's free-production info is refreshed and the loading
    /// screen closed.
    /// </summary>
    public void CityCreateTimeSuccess(string create_type, int target_cIdx)
    {
        for (int i = 1; i < this.city_state.Length; i++)
        {
            this.city_state[i].FreeProducedInfo();
        }
        GameManager.gm.LoadingClose();
    }
    /// <summary>
    /// Shows the instant-completion price on the main label and opens a confirmation notice with
    /// level, building name and price. The selected floor needs a building, since the name is read
    /// at index type-1.
    /// </summary>
    public void CityInstantCreateNotiTap()
    {
        int num = this.CityBuildingNumber(this.mNowCityFloor);
        int cLevel = this.CityBuildingLevel(this.mNowCityFloor);
        string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[178].Replace("\\n", "\n");
        int num2 = this.CityInstanCreatePrice(this.mNowCityFloor, num, cLevel);
        string[] array = new string[]
        {
            num2.ToString()
        };
        string text2 = GameDatabase.GetInstance().StringChangeInput(text, array);
        this.Label_instant_create.text = text2;
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[num - 1];
        string[] addParam = new string[]
        {
            cLevel.ToString(),
            value,
            num2.ToString()
        };
        GameManager.gm.NotiTextPopUp(179, addParam, ButtonTag.CityInstantCreate, true);
    }
    /// <summary>
    /// Opens the floor purchase popup. The price row is chosen by how many records CityData holds,
    /// so each further floor reads the next row: with 3 records, row 2. CityData needs at least one
    /// record for the index to be valid.
    /// </summary>
    public void CityFloorBuy()
    {
        int num = CityAbility.getInstance().CityData.Length;
        int num2 = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_floor_price")[num - 1]));
        string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[180].Replace("\\n", "\n");
        string[] array = new string[]
        {
            num2.ToString()
        };
        string text2 = GameDatabase.GetInstance().StringChangeInput(text, array);
        this.floorBuyPrice.text = text2;
        GameManager.gm.POPUP_OPEN(this.BuildingBuyPop);
    }
    /// <summary>
    /// Buys the selected floor: after the reachability check it rereads the same price, compares it
    /// with userData0 entry 44, consumes it and sends an insert with type 0 and level 0, which
    /// makes the floor bought but empty.
    /// </summary>
    public void BuyFloor()
    {
        if (!NetworkManager.Instance.InternetReachability())
        {
            return;
        }
        int num = CityAbility.getInstance().CityData.Length;
        int num2 = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_floor_price")[num - 1]));
        int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
        if (num2 > num3)
        {
            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
            return;
        }
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, num2, 0, true);
        int mNowCityFloor = this.mNowCityFloor;
        NetworkManager.Instance.CityInsert(mNowCityFloor, 0, 0, "insert");
    }
    /// <summary>
    /// After a floor purchase, reselects the floor and closes the purchase popup only when CityData
    /// holds at least two records.
    /// </summary>
    public void BuyFloorSuccess()
    {
        if (CityAbility.getInstance().CityData != null)
        {
            int num = CityAbility.getInstance().CityData.Length - 1;
            if (num > 0)
            {
                this.CityFloorSelect(this.mNowCityFloor, false);
                GameManager.gm.POPUP_CLOSE(this.BuildingBuyPop, 0);
            }
        }
    }
    /// <summary>
    /// Opens the building list for the selected floor unless 14 or more floors already hold a
    /// building (type above 0), in which case a notice is shown instead.
    /// </summary>
    public void CityBuildingCreateNotiTap()
    {
        int num = 0;
        int length = CityAbility.getInstance().CityData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(CityAbility.getInstance().CityData[i].Obj["c_city"].Str) > 0)
            {
                num++;
            }
        }
        if (num >= 14)
        {
            GameManager.gm.NotiTextPopUp(183, null, ButtonTag.TapCloseButton, false);
            return;
        }
        int mNowCityFloor = this.mNowCityFloor;
        this.city_bInit.CityBuildingListSet(mNowCityFloor);
        GameManager.gm.POPUP_OPEN(this.buildingCreateList);
    }
    public void CityNoFloorBuildingList()
    {
        GameManager.gm.POPUP_OPEN(this.buildingNoFloorCreateList);
    }
    /// <summary>
    /// Fills and opens the upgrade popup for a floor: the current level on the left, the next level
    /// on the right, and the cost, with a button tag naming the resource that falls short, if any.
    /// Only a record with a building sets num and num3. At or above the level from CityMaxLevel a
    /// notice opens instead of the popup.
    /// </summary>
    public void CityBuildingUpgradeTap(int sel_cIdx)
    {
        bool flag = false;
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        JSONArray cityData = CityAbility.getInstance().CityData;
        if (cityData != null)
        {
            for (int i = 0; i < cityData.Length; i++)
            {
                int num4 = int.Parse(cityData[i].Obj["c_idx"].Str);
                if (num4 == sel_cIdx)
                {
                    num2 = int.Parse(cityData[i].Obj["c_city"].Str);
                    if (num2 > 0)
                    {
                        num = int.Parse(cityData[i].Obj["c_idx"].Str);
                        num3 = int.Parse(cityData[i].Obj["c_level"].Str);
                    }
                    break;
                }
            }
        }
        if (num3 >= CityAbility.getInstance().CityMaxLevel(num2))
        {
            GameManager.StringBuilderRemove();
            string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[num2 - 1];
            string[] addParam = new string[]
            {
                num3.ToString(),
                value
            };
            GameManager.gm.NotiTextPopUp(170, addParam, ButtonTag.CityMaxLevelNotiClose, false);
            return;
        }
        // Sprite names follow "{type}-{section}" with the section taken from the level, so the
        // before and after icons differ only when the next level moves into another section.
        int num5 = CityAbility.getInstance().CityBuildingChangeLevelSection(num2, num3);
        GameManager.StringBuilderRemove();
        this.bef_city.spriteName = GameManager.sb.Append(num2).Append("-").Append(num5).ToString();
        this.bef_city.MakePixelPerfect();
        GameManager.StringBuilderRemove();
        string text = GameManager.sb.Append("Lv").Append(num3).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[num2 - 1]).ToString();
        this.bef_cityLvName.text = text;
        string text2 = this.ReturnCityAbility(num, num2, num3).Replace("\\n", "\n");
        // Types 5 and 6 get an extra line with their maximum free-production count, both for the
        // current and for the next level.
        if (num2 == 5 || num2 == 6)
        {
            int num6 = CityAbility.getInstance().FreeProducedMaxCount(num2, num3);
            string str = GameDatabase.EtcStringLoad("etc_string", 529);
            string[] array = new string[]
            {
                num6.ToString()
            };
            string text3 = GameDatabase.GetInstance().StringChangeInput(str, array);
            GameManager.StringBuilderRemove();
            text2 = GameManager.sb.Append(text2).Append("\n").Append(text3).ToString().Replace("\\n", "\n");
        }
        this.bef_cityInfo.text = text2;
        this.citySprSection_Lv.text = CityAbility.getInstance().CityBuildingSection(num2);
        // cLevel is the target level; it is stored on the button, and CityUpgrade later reads
        // price row cLevel-1, the same row as CityUpgradePrice(num2, num3) here.
        int cLevel = num3;
        cLevel++;
        int num7 = CityAbility.getInstance().CityBuildingChangeLevelSection(num2, cLevel);
        GameManager.StringBuilderRemove();
        this.aft_city.spriteName = GameManager.sb.Append(num2).Append("-").Append(num7).ToString();
        this.aft_city.MakePixelPerfect();
        GameManager.StringBuilderRemove();
        string text4 = GameManager.sb.Append("Lv").Append(cLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[num2 - 1]).ToString();
        this.aft_cityLvName.text = text4;
        string text5 = this.ReturnCityAbility(num, num2, cLevel).Replace("\\n", "\n");
        if (num2 == 5 || num2 == 6)
        {
            int num8 = CityAbility.getInstance().FreeProducedMaxCount(num2, cLevel);
            string str2 = GameDatabase.EtcStringLoad("etc_string", 529);
            string[] array2 = new string[]
            {
                num8.ToString()
            };
            string text6 = GameDatabase.GetInstance().StringChangeInput(str2, array2);
            GameManager.StringBuilderRemove();
            text5 = GameManager.sb.Append(text5).Append("\n").Append(text6).ToString().Replace("\\n", "\n");
        }
        this.aft_cityInfo.text = text5;
        // A diamond price other than -1 takes precedence. Otherwise CityUpgradePrice returns
        // {potion, stone, decoration}, with -1 for an unused part, and the branches below handle
        // potion only, potion plus stone, or decoration alone.
        int num9 = CityAbility.getInstance().CityUpgradeDia(num2, cLevel);
        // Width resets to 220 on every open because the decoration case widens it to 450.
        this.city_upgrade_s.width = 220;
        bool flag2 = false;
        if (num9 == -1)
        {
            int num10 = GameDatabase.GetInstance().gInfoValue.PotionAll();
            int num11 = GameDatabase.GetInstance().gInfoValue.StonAll();
            int[] array3 = CityAbility.getInstance().CityUpgradePrice(num2, num3);
            int num12 = array3[0];
            int num13 = array3[1];
            int num14 = array3[2];
            if (num14 == -1)
            {
                if (num13 == -1)
                {
                    if (num10 < num12)
                    {
                        this.cbm_upgrade.city_bt = CityButtonTag.CityUpgrade_pLack;
                    }
                    else
                    {
                        this.cbm_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
                    }
                    this.city_upgrade_p.text = string.Empty;
                    this.city_upgrade_pIcon.spriteName = "No";
                    GameManager.StringBuilderRemove();
                    this.city_upgrade_s.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", num12)).ToString();
                    this.city_upgrade_sIcon.spriteName = "mail_reward_p";
                    flag2 = true;
                }
                else
                {
                    // When both costs apply, a potion shortage is reported before a stone
                    // shortage.
                    if (num10 < num12 || num11 < num13)
                    {
                        if (num10 < num12)
                        {
                            this.cbm_upgrade.city_bt = CityButtonTag.CityUpgrade_pLack;
                        }
                        else if (num11 < num13)
                        {
                            this.cbm_upgrade.city_bt = CityButtonTag.CityUpgrade_sLack;
                        }
                        else
                        {
                            this.cbm_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
                        }
                    }
                    else
                    {
                        this.cbm_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
                    }
                    GameManager.StringBuilderRemove();
                    this.city_upgrade_p.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", num12)).ToString();
                    this.city_upgrade_pIcon.spriteName = "mail_reward_p";
                    GameManager.StringBuilderRemove();
                    this.city_upgrade_s.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", num13)).ToString();
                    this.city_upgrade_sIcon.spriteName = "mail_reward_s";
                    flag2 = false;
                }
            }
            else if (array3[2] != -1)
            {
                // The decoration cost is compared with the value at userData0 entry 28, the same
                // entry CityUpgrade reduces when it charges a decoration cost.
                long num15 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
                if (num15 < (long)num14)
                {
                    this.cbm_upgrade.city_bt = CityButtonTag.CityUpgrade_decoLack;
                }
                else
                {
                    this.cbm_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
                }
                this.city_upgrade_p.text = string.Empty;
                this.city_upgrade_pIcon.spriteName = "No";
                GameManager.StringBuilderRemove();
                this.city_upgrade_s.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", num14)).ToString();
                this.city_upgrade_s.width = 450;
                this.city_upgrade_sIcon.spriteName = "decoration";
                flag2 = true;
            }
        }
        else
        {
            int num16 = GameDatabase.GetInstance().gInfoValue.DiamondAll();
            if (num16 < num9)
            {
                this.cbm_upgrade.city_bt = CityButtonTag.CityUpgrade_dLack;
            }
            else
            {
                this.cbm_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
            }
            this.city_upgrade_p.text = string.Empty;
            this.city_upgrade_pIcon.spriteName = "No";
            GameManager.StringBuilderRemove();
            this.city_upgrade_s.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", num9)).ToString();
            this.city_upgrade_sIcon.spriteName = "diamond";
            flag2 = true;
        }
        this.city_upgrade_pIcon.MakePixelPerfect();
        this.city_upgrade_sIcon.MakePixelPerfect();
        // With a single cost the second icon moves left to x = -40.5; with two costs it stays at x
        // = 0.
        if (flag2)
        {
            this.city_upgrade_sIcon.transform.localPosition = new Vector3(-40.5f, 20f, 0f);
        }
        else
        {
            this.city_upgrade_sIcon.transform.localPosition = new Vector3(0f, 20f, 0f);
        }
        this.cbm_upgrade.cIdx = num;
        this.cbm_upgrade.cCity = num2;
        this.cbm_upgrade.cLevel = cLevel;
        GameManager.gm.POPUP_OPEN(this.buildingUpgrade);
    }
    /// <summary>
    /// Fills and opens the confirmation for a first building on a floor. The shown costs 100 and 50
    /// are literals that have to match the ones CityFirstAddBuilding charges. The icon always uses
    /// section 1, as "{type}-1".
    /// </summary>
    public void CityFirstAddBuildingNoti(int cIdx, int cCity)
    {
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1];
        GameManager.StringBuilderRemove();
        this.fllor_first_name.text = GameManager.sb.Append("[lv1 ").Append(value).Append("]").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[197]).ToString();
        this.fllor_first_info.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_default_info")[cCity - 1];
        GameManager.StringBuilderRemove();
        this.fllor_first_icon.spriteName = GameManager.sb.Append(cCity).Append("-1").ToString();
        this.fllor_first_icon.MakePixelPerfect();
        int[] array = new int[]
        {
            100,
            50
        };
        GameManager.StringBuilderRemove();
        this.fllor_first_potion.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", array[0])).ToString();
        GameManager.StringBuilderRemove();
        this.fllor_first_ston.text = GameManager.sb.Append("x").Append(string.Format("{0:n0}", array[1])).ToString();
        this.fllor_first_secLv.text = CityAbility.getInstance().CityBuildingSection(cCity);
        this.floor_firstCreateBtn.city_bt = CityButtonTag.CityBuildingCreate;
        this.floor_firstCreateBtn.cIdx = cIdx;
        this.floor_firstCreateBtn.cCity = cCity;
        GameManager.gm.POPUP_OPEN(this.floor_firstBuilding);
    }
    /// <summary>
    /// Charges the fixed first-building cost and asks the server to create the building at level 1.
    /// The first check compares array[0] with PotionAll and the second compares array[1] with
    /// StonAll, and nothing is consumed if either falls short.
    /// </summary>
    public void CityFirstAddBuilding(int cIdx, int cCity)
    {
        int[] array = new int[]
        {
            100,
            50
        };
        int num = GameDatabase.GetInstance().gInfoValue.PotionAll();
        if (array[0] > num)
        {
            GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove, false);
            return;
        }
        int num2 = GameDatabase.GetInstance().gInfoValue.StonAll();
        if (array[1] > num2)
        {
            GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false);
            return;
        }
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(array[0], array[1], 0, 0, true);
        // BuildingCount is read after the local charge but before the request, so 0 means no
        // building existed yet and the extra first-building analytics event is recorded.
        int num3 = CityAbility.getInstance().BuildingCount();
        if (num3 == 0)
        {
            GameDatabase.GetInstance().AnalyticsCustomEvent("FirstCreateCity");
        }
        GameDatabase.GetInstance().AnalyticsCustomEvent("CreateCity");
        GameManager.gm.LoadingOpen("null");
        NetworkManager.Instance.CityUpdateSender(cIdx, cCity, 1, "firstCreate");
        GameManager.gm.POPUP_CLOSE(this.buildingCreateList, 0);
        GameManager.gm.POPUP_CLOSE(this.floor_firstBuilding, 0);
    }
    /// <summary>
    /// Stores the demolition target in the cityDelete fields, which CityDestruction and
    /// CityDestructionComplete read, then fills and opens the demolition popup.
    /// </summary>
    public void CityDestructionNoti(int cIdx, int cCity, int cLevel)
    {
        this.cityDelete_cIdx = cIdx;
        this.cityDelete_cCity = cCity;
        this.cityDelete_cLevel = cLevel;
        int num = CityAbility.getInstance().CityBuildingChangeLevelSection(cCity, cLevel);
        GameManager.StringBuilderRemove();
        this.c_delete_icon.spriteName = GameManager.sb.Append(cCity).Append("-").Append(num).ToString();
        this.c_delete_icon.MakePixelPerfect();
        string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[202];
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1];
        string[] array = new string[]
        {
            cLevel.ToString(),
            value
        };
        string text2 = GameDatabase.GetInstance().StringChangeInput(text, array);
        this.c_delete_lvName.text = text2;
        string text3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[203].Replace("\\n", "\n");
        string text4 = this.ReturnCityAbility(cIdx, cCity, cLevel);
        GameManager.StringBuilderRemove();
        this.c_delete_info.text = GameManager.sb.Append(text3).Append(text4).ToString();
        string text5 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[200].Replace("\\n", "\n");
        string[] array2 = new string[]
        {
            this.CityDeletePrice().ToString()
        };
        string text6 = GameDatabase.GetInstance().StringChangeInput(text5, array2);
        this.c_delete_price.text = text6;
        // The shown refund is half of what the levels below cLevel cost, truncated: a potion sum
        // of 350 shows 175 and a stone sum of 35 shows 17. With nothing to refund, a fixed text is
        // shown instead.
        int[] array3 = this.CityDeleteRefund(cCity, this.cityDelete_cLevel);
        if (array3[0] > 0 || array3[1] > 0)
        {
            int potionCnt = (int)((float)array3[0] * 0.5f);
            int num2 = (int)((float)array3[1] * 0.5f);
            string[] array4 = new string[]
            {
                string.Format("{0:n0}", potionCnt),
                string.Format("{0:n0}", num2)
            };
            string text7 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[204].Replace("\\n", "\n");
            this.c_delete_Refound_PS.text = GameDatabase.GetInstance().StringChangeInput(text7, array4);
        }
        else
        {
            this.c_delete_Refound_PS.text = GameDatabase.EtcStringLoad("etc_string", 525);
        }
        GameManager.gm.POPUP_OPEN(this.city_delete_pop);
    }
    /// <summary>
    /// Demolishes the stored target; cityDelete_cIdx 0 means no target is pending. A free-producing
    /// type first cancels its notification, whose id is the type number as in CityFreeProducPush,
    /// then the price is consumed and the delete request sent.
    /// </summary>
    public void CityDestruction()
    {
        if (this.cityDelete_cIdx <= 0)
        {
            return;
        }
        int num = GameDatabase.GetInstance().gInfoValue.DiamondAll();
        int num2 = this.CityDeletePrice();
        if (num2 > num)
        {
            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
            return;
        }
        bool flag = CityAbility.getInstance().FreeProducedCity(this.cityDelete_cCity);
        if (flag)
        {
            LocalNotification.CancelNotification(this.cityDelete_cCity);
        }
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, num2, 0, true);
        GameManager.gm.LoadingOpen("null");
        NetworkManager.Instance.CityDelete(this.cityDelete_cIdx);
    }
    /// <summary>
    /// Clears the demolished floor's state and any lasting effect of its type, pays the refund,
    /// reselects the floor, then clears the cityDelete fields. The refund and reselection read
    /// those fields, so the reset has to stay at the end.
    /// </summary>
    public void CityDestructionComplete()
    {
        this.cityIcon_building_state[this.cityDelete_cIdx].spriteName = "No";
        this.city_state[this.cityDelete_cIdx].mFreeProduce = false;
        this.city_state[this.cityDelete_cIdx].mFreeProducedTime = 0L;
        this.city_state[this.cityDelete_cIdx].mFreeProducedItem = 0;
        this.city_state[this.cityDelete_cIdx].def_cbTime = 0L;
        this.city_state[this.cityDelete_cIdx].temp_fProdTime_sv = 0L;
        this.city_state[this.cityDelete_cIdx].lab_fpTime.text = string.Empty;
        this.city_state[this.cityDelete_cIdx].lab_level.text = string.Empty;
        this.city_state[this.cityDelete_cIdx].fp_reward_icon.spriteName = "No";
        NGUITools.SetActive(this.city_state[this.cityDelete_cIdx].fp_reward_obj, false);
        Debug.Log("cityDelete_cCity : " + this.cityDelete_cCity);
        // Types 1, 8, 13 and 14 each undo a lasting effect: type 1 stores a flag and refreshes its
        // ability state, type 8 calls RecoveryLevelLock, and types 13 and 14 reset a userData16
        // entry and recompute EverlastingData.
        switch (this.cityDelete_cCity)
        {
            case 1:
                EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 1);
                this.city_state[this.cityDelete_cIdx].City1_AbilityOnOff();
                break;
            case 8:
                GameManager.gm.RecoveryLevelLock();
                break;
            case 13:
                GameDatabase.GetInstance().DictionarySetData("userData16", 4, "0");
                GameDatabase.GetInstance().gInfoValue.EverlastingData();
                break;
            case 14:
                GameDatabase.GetInstance().DictionarySetData("userData16", 5, "0");
                GameDatabase.GetInstance().gInfoValue.EverlastingData();
                break;
        }
        int[] array = this.CityDeleteRefund(this.cityDelete_cCity, this.cityDelete_cLevel);
        if (array[0] > 0 || array[1] > 0)
        {
            int potionCnt = (int)((float)array[0] * 0.5f);
            int stonCnt = (int)((float)array[1] * 0.5f);
            // Uses the same halving and truncation as the refund text in CityDestructionNoti, so
            // the paid amount matches what the popup showed.
            GameDatabase.GetInstance().gInfoValue.PSD_Save(potionCnt, stonCnt, 0, 0, true, true);
        }
        GameManager.CityMng.CityFloorSelect(this.cityDelete_cIdx, false);
        this.cityDelete_cIdx = 0;
        this.cityDelete_cCity = 0;
        this.cityDelete_cLevel = 0;
        GameManager.gm.LoadingClose();
    }
    /// <summary>
    /// Sums upgrade prices for levels 0 to cLevel-1 into {potion, stone}; the decoration part
    /// (index 2) is not counted, and cLevel 0 yields {0, 0}. Example: potion prices 100, 150 and
    /// 100 with cLevel 3 give 350.
    /// </summary>
    private int[] CityDeleteRefund(int cCity, int cLevel)
    {
        int[] array = new int[2];
        for (int i = 0; i < cLevel; i++)
        {
            // Each pass adds the upgrade price of level i; a -1 entry means that currency is not
            // used and is skipped.
            int[] array2 = CityAbility.getInstance().CityUpgradePrice(cCity, i);
            if (array2[0] != -1)
            {
                array[0] += array2[0];
            }
            if (array2[1] != -1)
            {
                array[1] += array2[1];
            }
        }
        return array;
    }
    /// <summary>
    /// Demolition costs a tenth of the current floor-price row, truncated: 250 gives 25 and 9 gives
    /// 0. Like CityFloorBuy it needs at least one record in CityData.
    /// </summary>
    private int CityDeletePrice()
    {
        int num = CityAbility.getInstance().CityData.Length;
        int num2 = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_floor_price")[num - 1]));
        return (int)((float)num2 * 0.1f);
    }
    /// <summary>
    /// Only sends the user info to the server; the first-building charge itself happens in
    /// CityFirstAddBuilding.
    /// </summary>
    public void FirstCreateCounsum()
    {
        NetworkManager.Instance.UserInfoSender();
    }
    /// <summary>
    /// Pays for and requests an upgrade to cLevel, the target level, keeping up_cIdx and up_cLevel
    /// for CityUpgradeCompleate. A diamond price other than -1 is consumed directly. Otherwise
    /// price row cLevel-1 is charged by its pattern: potion plus stone, potion only, or decoration
    /// only, the last by writing userData0 entry 28 and sending the user info.
    /// </summary>
    public void CityUpgrade(int cIdx, int cCity, int cLevel)
    {
        if (!NetworkManager.Instance.InternetReachability())
        {
            return;
        }
        this.up_cIdx = cIdx;
        this.up_cLevel = cLevel;
        int num = CityAbility.getInstance().CityUpgradeDia(cCity, cLevel);
        Debug.Log("pricCnt_d : " + num + ",cLevel:" + cLevel);
        if (num == -1)
        {
            int[] array = CityAbility.getInstance().CityUpgradePrice(cCity, cLevel - 1);
            if (array[0] != -1 && array[1] != -1 && array[2] == -1)
            {
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(array[0], array[1], 0, 0, true);
            }
            else if (array[0] != -1 && array[1] == -1 && array[2] == -1)
            {
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(array[0], 0, 0, 0, true);
            }
            else if (array[0] == -1 && array[1] == -1 && array[2] != -1)
            {
                long num2 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28)) - (long)array[2];
                GameDatabase.GetInstance().DictionarySetData("userData0", 28, num2.ToString());
                NetworkManager.Instance.UserInfoSender();
            }
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, num, 0, true);
        }
        GameManager.gm.LoadingOpen("null");
        NetworkManager.Instance.CityUpdateSender(cIdx, cCity, cLevel, "levelUp");
        GameManager.gm.POPUP_CLOSE(this.buildingUpgrade, 0);
    }
    /// <summary>
    /// Finishes an upgrade on up_cIdx and rebuilds the floors with compType as FloorState's mode,
    /// so "upFinish" plays the success animation; the stored target is then cleared.
    /// </summary>
    public void CityUpgradeCompleate(string compType)
    {
        this.city_state[this.up_cIdx].UpdateReady();
        this.city_state[this.up_cIdx].CityStateInfo();
        this.FloorState(compType);
        this.up_cIdx = 0;
        this.up_cLevel = 0;
    }
    /// <summary>
    /// Stops the floor's progress clip and zeroes its child's rotation so the icon does not stay
    /// tilted at the angle where the clip stopped.
    /// </summary>
    public void MapCityCreateProgressStop(int cIdx)
    {
        this.city_createProgress[cIdx].Stop("building_progress");
        this.city_createProgress_child[cIdx].localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// Loops the progress clip for a floor whose Animation exists; on the selected floor the
    /// character also switches to P_building.
    /// </summary>
    public void MapCityCreateProgressStart(int cIdx)
    {
        if (this.city_createProgress[cIdx] != null)
        {
            this.city_createProgress[cIdx].Play("building_progress");
            this.city_createProgress[cIdx]["building_progress"].wrapMode = WrapMode.Loop;
            this.city_createProgress[cIdx]["building_progress"].speed = 1f;
            if (cIdx == this.NowCityFloor)
            {
                this.KhcAnimation("P_building");
            }
        }
    }
    /// <summary>
    /// Loops the bottom panel's progress clip; BottomCityCreateProgressStop stops it and resets the
    /// rotation.
    /// </summary>
    public void BottomCityCreateProgressStart()
    {
        this.ani_nowStateBuilding.Play("building_progress");
        this.ani_nowStateBuilding["building_progress"].wrapMode = WrapMode.Loop;
        this.ani_nowStateBuilding["building_progress"].speed = 1f;
    }
    public void BottomCityCreateProgressStop()
    {
        this.ani_nowStateBuilding.Stop("building_progress");
        this.trn_nowStateBuilding.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// Shows a notice about the selected floor's construction: level 1 uses text 171 with level and
    /// name, higher levels use 172 with level, name and level+1. The floor needs a building, since
    /// the name is read at index type-1.
    /// </summary>
    public void CityCreateProgressNoti()
    {
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        JSONArray cityData = CityAbility.getInstance().CityData;
        if (cityData != null)
        {
            for (int i = 0; i < cityData.Length; i++)
            {
                int num4 = int.Parse(cityData[i].Obj["c_idx"].Str);
                if (num4 == this.mNowCityFloor)
                {
                    num2 = int.Parse(cityData[i].Obj["c_city"].Str);
                    if (num2 > 0)
                    {
                        num = int.Parse(cityData[i].Obj["c_idx"].Str);
                        num3 = int.Parse(cityData[i].Obj["c_level"].Str);
                    }
                    break;
                }
            }
        }
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[num2 - 1];
        string[] addParam = new string[]
        {
            num3.ToString(),
            value
        };
        string[] addParam2 = new string[]
        {
            num3.ToString(),
            value,
            (num3 + 1).ToString()
        };
        if (num3 == 1)
        {
            GameManager.gm.NotiTextPopUp(171, addParam, ButtonTag.TapCloseButton, true);
            return;
        }
        GameManager.gm.NotiTextPopUp(172, addParam2, ButtonTag.TapCloseButton, true);
    }
    /// <summary>
    /// Plays a reward icon fly-out and adds one consumable item for free-producing types 5, 6 and
    /// 7, which map to item slots 4, 5 and 6; any other type falls back to slot 0. The first
    /// inactive tween in the pool is used; when all are active no icon flies, but the item is still
    /// added.
    /// </summary>
    public void FreeItemItemAdd(int cIdx, int Item_cCity)
    {
        int itemElement = 0;
        switch (Item_cCity)
        {
            case 5:
                itemElement = 4;
                break;
            case 6:
                itemElement = 5;
                break;
            case 7:
                itemElement = 6;
                break;
        }
        for (int i = 0; i < this.CityFreeItem_ITween.Length; i++)
        {
            if (!this.CityFreeItem_ITween[i].gameObject.activeSelf)
            {
                this.CityFreeItem_ITween[i].startPos = this.city_state[cIdx].fp_reward_obj.transform.localPosition;
                GameManager.StringBuilderRemove();
                // The sprite name is built as "city{type}_fp_Reward", e.g. "city6_fp_Reward" for
                // type 6.
                this.CityFreeItem_ITween_Spr[i].spriteName = GameManager.sb.Append("city").Append(Item_cCity).Append("_fp_Reward").ToString();
                this.CityFreeItem_ITween_Spr[i].MakePixelPerfect();
                NGUITools.SetActive(this.CityFreeItem_ITween[i].gameObject, true);
                break;
            }
        }
        this.city_state[cIdx].FreeItemAddComple();
        GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(itemElement, 1);
        GameManager.gm.CounsumeItemMainLabel();
    }
    /// <summary>
    /// Info popup filled by CityInfoViewPopUp.
    /// </summary>
    public CityInfoView cInfoView;
    /// <summary>
    /// Sprite of the selected floor, kept so CityFloorSelect can restore its unselected look when
    /// the selection moves.
    /// </summary>
    [SerializeField]
    private UISprite city_now_floor;
    /// <summary>
    /// Floor sprites indexed from 1; their length bounds the floor loops in FloorState and
    /// CityBuildingState.
    /// </summary>
    [SerializeField]
    private UISprite[] city_floor;
    /// <summary>
    /// Main action button whose city_bt tag is switched between buy, first building, instant
    /// completion, upgrade and no action.
    /// </summary>
    [SerializeField]
    private CityButtonMng CreateOrFloorBuy;
    [SerializeField]
    private UISprite Icon_CreateOrFloor;
    [SerializeField]
    private GameObject BuildingBuyPop;
    [SerializeField]
    private GameObject buildingCreateList;
    [HideInInspector]
    public GameObject buildingNoFloorCreateList;
    /// <summary>
    /// Demolish button, shown and armed only by CityMainButtom_Upgrade.
    /// </summary>
    [SerializeField]
    private CityButtonMng b_CityDelete;
    [SerializeField]
    private UILabel b_CityDeletePrice;
    [SerializeField]
    private UILabel floorBuyPrice;
    [SerializeField]
    private GameObject floor_firstBuilding;
    [SerializeField]
    private CityButtonMng floor_firstCreateBtn;
    [SerializeField]
    private UISprite fllor_first_icon;
    [SerializeField]
    private UILabel fllor_first_name;
    [SerializeField]
    private UILabel fllor_first_info;
    [SerializeField]
    private UILabel fllor_first_potion;
    [SerializeField]
    private UILabel fllor_first_ston;
    [SerializeField]
    private UILabel fllor_first_secLv;
    /// <summary>
    /// Upgrade popup, filled by CityBuildingUpgradeTap and closed by CityUpgrade and
    /// CityInstanSuccess.
    /// </summary>
    public GameObject buildingUpgrade;
    /// <summary>
    /// Upgrade confirm button; its tag names the resource that falls short, and its cIdx, cCity and
    /// cLevel carry the floor, type and target level.
    /// </summary>
    [SerializeField]
    private CityButtonMng cbm_upgrade;
    [SerializeField]
    private UILabel city_upgrade_p;
    [SerializeField]
    private UISprite city_upgrade_pIcon;
    [SerializeField]
    private UILabel city_upgrade_s;
    [SerializeField]
    private UISprite city_upgrade_sIcon;
    [SerializeField]
    private UISprite bef_city;
    [SerializeField]
    private UILabel bef_cityLvName;
    [SerializeField]
    private UILabel bef_cityInfo;
    [SerializeField]
    private UISprite aft_city;
    [SerializeField]
    private UILabel aft_cityLvName;
    [SerializeField]
    private UILabel aft_cityInfo;
    [SerializeField]
    private UILabel citySprSection_Lv;
    [SerializeField]
    private UILabel Label_instant_create;
    [SerializeField]
    private GameObject nowStateBuilding;
    [SerializeField]
    private Animation nowStateBuilding_khc;
    [SerializeField]
    private Transform trn_StateBuilding_khc;
    public Animation ani_nowStateBuilding;
    public Transform trn_nowStateBuilding;
    [SerializeField]
    private UISprite nowCityBuilding;
    [SerializeField]
    private UILabel nowProgLvName;
    [SerializeField]
    private UILabel nowProgName;
    [SerializeField]
    private UIProgressBar city_progress;
    [SerializeField]
    private UILabel city_progressTime;
    [SerializeField]
    private UILabel city_bottom_level;
    [SerializeField]
    private UILabel city_bottom_ability;
    /// <summary>
    /// Reset to false on every enable after the first.
    /// </summary>
    public bool CityFreeItemGetState;
    /// <summary>
    /// Pool of reward fly-out tweens; entry i pairs with CityFreeItem_ITween_Spr[i].
    /// </summary>
    public ObjectITweener[] CityFreeItem_ITween;
    public UISprite[] CityFreeItem_ITween_Spr;
    /// <summary>
    /// False until the first OnEnable has built city_state and khc_trnPos.
    /// </summary>
    private bool first;
    [SerializeField]
    private GameObject city_delete_pop;
    [SerializeField]
    private UISprite c_delete_icon;
    [SerializeField]
    private UILabel c_delete_lvName;
    [SerializeField]
    private UILabel c_delete_info;
    [SerializeField]
    private UILabel c_delete_price;
    [SerializeField]
    private UILabel c_delete_Refound_PS;
    /// <summary>
    /// Pending demolition target set by CityDestructionNoti and cleared by CityDestructionComplete;
    /// index 0 means none.
    /// </summary>
    private int cityDelete_cIdx;
    private int cityDelete_cCity;
    private int cityDelete_cLevel;
    /// <summary>
    /// Pending upgrade target set by CityUpgrade and cleared by CityUpgradeCompleate.
    /// </summary>
    private int up_cIdx;
    private int up_cLevel;
    /// <summary>
    /// Extra delay added to free-production notifications, cycling through 5, 10 and 15.
    /// </summary>
    private int timeJump = 5;
    /// <summary>
    /// Idle clip names that CityIdle picks from at random.
    /// </summary>
    private string[] cityIdleAniStr = new string[]
    {
        "building_idle1",
        "building_idle2"
    };
    private int[] floorBuyState = new int[17];
    /// <summary>
    /// Instant-completion rate per level, indexed by level-1, so levels 1 to 10 are covered.
    /// </summary>
    private float[] city_inst_timrPric = new float[]
    {
        1f,
        0.9f,
        0.8f,
        0.7f,
        0.7f,
        0.7f,
        0.5f,
        0.4f,
        0.25f,
        0.25f
    };
}
