/*
 * Holds the player's building records, kept as a JSON array, and answers questions about them:
 * level caps, upgrade prices, diamond costs, stage numbers, free production limits and the effect
 * each building grants. Most effect methods share one path. CityBuildingExistence finds the first
 * record of a type. The level is lowered by one while c_build_time is positive. The value is then
 * read from the text table "city_ability_" plus (type - 1), at index level - 1. CityData must be
 * assigned before these calls. DataRefresh sends a building type to its update, which may call
 * NetworkManager or set mCityAbility9.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// 성 건설 관련 
/// </summary>
public class CityAbility
{

    /// <summary>
    /// Created on the first getInstance call and shared after that; the public constructor can
    /// still make separate instances, each with its own CityData.
    /// </summary>
    private static CityAbility _cityAbility;
    /// <summary>
    /// Each element is read as an object whose string fields c_city, c_idx, c_level, c_build_time
    /// and c_time are parsed with int.Parse or long.Parse, so a non-numeric field throws.
    /// </summary>
    private JSONArray mCityData;
    /// <summary>
    /// CityActive1 fills and returns this same array on every call, so a caller keeping an earlier
    /// result sees it overwritten by the next call.
    /// </summary>
    private int[] city_ability = new int[3];
    //Ablity09
    //건설물이 활성화 됬다면 데이터를 넣어둠
    [SerializeField]
    private float cityAbility9 = 0;


    public CityAbility()
    {
    }

    public static CityAbility getInstance()
    {
        if (_cityAbility == null)
        {
            _cityAbility = new CityAbility();
        }
        return _cityAbility;
    }

    #region 데이터

    /// <summary>
    /// The setter stores the given array reference as is, replacing any earlier data.
    /// </summary>
    public JSONArray CityData
    {
        get { return mCityData; }
        set { mCityData = value; }
    }

    #endregion

    /// <summary>
    /// True only for index 7; every other value, negatives included, gives false.
    /// </summary>
    public bool CityExcept(int cIdx)
    {
        int cident = cIdx;

        switch (cident)
        {
            case 7:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 각 건물 레벨 최대 단계
    /// </summary>
    public int CityMaxLevel(int cCity)
    {
        // The 1-based type is made 0-based before matching, so type 13 caps at 100, type 14 caps
        // at 200 and every other type caps at 10.
        cCity--;
        switch (cCity)
        {
            case 12:
                return 100;
            case 13:
                return 200;
            default:
                return 10;
        }
    }
    /// <summary>
    /// 건물 Count
    /// </summary>
    public int BuildingCount()
    {
        int buildingCount = 0;
        // CityData's Length is read without a null check, so this must run after CityData is set.
        for (int i = 0; i < CityData.Length; i++)
        {
            // Records with c_city 0 are skipped, so only placed buildings count; e.g. c_city
            // values 3, 0, 5 give 2.
            if (int.Parse(CityData[i].Obj["c_city"].Str) == 0)
                continue;
            else
                buildingCount++;
        }
        return buildingCount;
    }


    /// <summary>
    /// 건물 레벨업 매개 데이터
    /// </summary>
    public int[] CityUpgradePrice(int cCity, int cLevel)
    {
        int[] price = new int[3];       //프리, 프리미엄, 에버라스팅
        // The cap decides which price tables apply; a slot left at -1 marks a currency the
        // building does not take.
        int maxLv = CityMaxLevel(cCity);

        cCity--;

        if (maxLv == 10)
        {
            // Both encoded tables are indexed by cLevel directly, so cLevel must lie within each
            // table's length.
            price[0] = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_up_price_p")[cLevel]));
            price[1] = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_up_price_s")[cLevel]));
            price[2] = -1;
        }
        else if (maxLv == 100)
        {
            // Only type 13 has cap 100, so this switch can only match case 12; it charges just the
            // third slot, from a table read without decoding.
            switch (cCity)
            {
                case 12:
                    price[0] = -1;
                    price[1] = -1;
                    price[2] = int.Parse(
                        GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point")[cLevel]);
                    break;
            }
        }
        else if (maxLv == 200)
        {
            // Only type 14 has cap 200; it charges the first slot from everlasting_up_point5 and
            // leaves the other two at -1.
            switch (cCity)
            {
                case 13:
                    price[0] = int.Parse(
                        GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point5")[cLevel]);
                    price[1] = -1;
                    price[2] = -1;
                    break;
            }
        }
        return price;
    }

    /// <summary>
    /// 해당 레벨일때 성장해야하는 가격
    /// </summary>
    public int CityUpgradeDia(int cCity, int next_cLevel)
    {
        // Diamonds are charged at just two next levels per cap, the same boundaries
        // CityBuildingSection shows; every other level falls through to -1.
        int maxLv = CityMaxLevel(cCity);

        cCity--;

        if (maxLv == 10)
        {
            switch (next_cLevel)
            {
                case 7:
                    // Only the stage boundaries cost diamonds; a 10-level building charges them at
                    // next levels 7 and 10.
                    return int.Parse(GameDatabase.DecodeShakeString("wATM"));
                case 10:
                    return int.Parse(GameDatabase.DecodeShakeString("wAjM"));
            }
        }
        else if (maxLv == 100)
        {
            // The 100-cap building charges at next levels 40 and 80, using the same two encoded
            // amounts as levels 7 and 10.
            switch (cCity)
            {
                case 12:
                    if (next_cLevel == 40)
                    {
                        return int.Parse(GameDatabase.DecodeShakeString("wATM"));
                    }
                    else if (next_cLevel == 80)
                    {
                        return int.Parse(GameDatabase.DecodeShakeString("wAjM"));
                    }
                    break;
            }
        }
        else if (maxLv == 200)
        {
            // The 200-cap building charges at next levels 75 and 150, again with the same two
            // encoded amounts.
            switch (cCity)
            {
                case 13:
                    if (next_cLevel == 75)
                    {
                        return int.Parse(GameDatabase.DecodeShakeString("wATM"));
                    }
                    else if (next_cLevel == 150)
                    {
                        return int.Parse(GameDatabase.DecodeShakeString("wAjM"));
                    }
                    break;
            }
        }
        // Reached for any unlisted level; e.g. next level 8 of a 10-level building returns -1.
        return -1;
    }

    /// <summary>
    /// 성 총 건설 품목
    /// </summary>
    public string CityBuildingSection(int cCity)
    {
        // The initial value would cover any other cap, but CityMaxLevel returns only 10, 100 or
        // 200.
        string city_section = "7/10";
        int maxLv = getInstance().CityMaxLevel(cCity);
        if (maxLv == 10)
        {
            city_section = "7/10";
        }
        else if (maxLv == 100)
        {
            city_section = "40/80";
        }
        else if (maxLv == 200)
        {
            city_section = "75/150";
        }
        // The boundary pair is passed as a one-element array to fill the template loaded below;
        // e.g. a 100-cap building supplies "40/80".
        string[] city_section_string = { city_section };

        //【성 건설/성 증설】
        string max = GameDatabase.EtcStringLoad("tap_text", 8);

        return GameDatabase.GetInstance().StringChangeInput(max, city_section_string);
    }

    /// <summary>
    /// 성 건설 현재 단계
    /// </summary>
    public int CityBuildingChangeLevelSection(int cCity, int cLevel)
    {
        // Maps a level to stage 0 to 3 at the same boundaries where CityUpgradeDia charges
        // diamonds.
        int maxLv = CityMaxLevel(cCity);

        if (maxLv == 10)
        {
            // Only the 10-level case can return 0. Levels 1 to 6 give 1, levels 7 to 9 give 2, and
            // 10, above 10 or negative levels all give 3.
            if (cLevel == 0)
                return 0;

            if (0 < cLevel && cLevel < 7)
                return 1;

            if (6 < cLevel && cLevel < 10)
                return 2;

            if (cLevel == 10)
                return 3;

            return 3;
        }
        else if (maxLv == 100)
        {
            // Levels 80 to 99 match none of these checks and fall through to the final 3, the same
            // as level 100; e.g. level 85 gives 3.
            if (cLevel < 40)
                return 1;

            if (40 <= cLevel && cLevel < 80)
                return 2;

            if (cLevel == 100)
                return 3;
        }
        else if (maxLv == 200)
        {
            // In the same way, levels 150 to 199 fall through to 3.
            if (cLevel < 75)
                return 1;

            if (75 <= cLevel && cLevel < 150)
                return 2;

            if (cLevel == 200)
                return 3;
        }
        return 3;
    }

    /// <summary>
    /// 무료 생성가능?
    /// </summary>
    /// <param name="cCity">City.</param>
    public int FreeProgucedCount(int cCity)
    {
        // Building 5 reads slot 4 of userData21 and building 6 reads slot 5; every other type
        // returns -1.
        if (cCity == 5)
        {
            return int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 4));
        }
        else if (cCity == 6)
        {
            return int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 5));
        }
        return -1;
    }

    /// <summary>
    /// For types other than 5 and 6 this returns the literal text "null", not a null reference.
    /// </summary>
    public string FreeProducedName(int cCity)
    {
        if (cCity == 5)
        {
            return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[1];
        }
        else if (cCity == 6)
        {
            return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[2];
        }
        return "null";
    }

    /// <summary>
    /// 생산품 과 건설 레벨에 따라 다른 카운트 최대치
    /// </summary>
    public int FreeProducedMaxCount(int cCity, int cLevel)
    {
        #region 시선의 성건축

        // Building 5 runs from 20 at level 1 to 200 at level 10, rising about 1.3 times per level;
        // level 0 or a level above 10 gives -1.
        if (cCity == 5)
        {
            switch (cLevel)
            {
                case 1:
                    return 20;
                case 2:
                    return 25;
                case 3:
                    return 33;
                case 4:
                    return 43;
                case 5:
                    return 55;
                case 6:
                    return 72;
                case 7:
                    return 93;
                case 8:
                    return 120;
                case 9:
                    return 155;
                case 10:
                    return 200;
                default:
                    return -1;
            }
        }

        #endregion

        #region 연금술센터 건축

        else if (cCity == 6)
        {
            // Building 6 follows about half of building 5's values, from 10 at level 1 to 100 at
            // level 10.
            switch (cLevel)
            {
                case 1:
                    return 10;
                case 2:
                    return 13;
                case 3:
                    return 17;
                case 4:
                    return 22;
                case 5:
                    return 28;
                case 6:
                    return 36;
                case 7:
                    return 47;
                case 8:
                    return 60;
                case 9:
                    return 78;
                case 10:
                    return 100;
                default:
                    return -1;
            }
        }
        #endregion

        return -1;
    }

    /// <summary>
    /// 셀렉터에 해당 되는 "건설물" 성소를탭했을때 열 건설물
    /// </summary>
    public bool FreeProducedCity(int cCity)
    {
        // Type 7 passes here, while FreeProgucedCount and FreeProducedName return -1 and "null"
        // for it.
        if (cCity == 5 || cCity == 6 || cCity == 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 지도에서 건설물 Effect 데이터 갱신
    /// </summary>
    /// <param name="cCity">갱신 하고자하는 건설물의 타입</param>
    public void DataRefresh(int cCity,int cIdx = -1)
    {
        // Only CITY1, CITY2, CITY3, CITY8 and CITY9 lead to work; other types are ignored.
        switch (cCity)
        {
            case (int) CITY_NUM.CITY1:
                // With an index, building 1's off flag is reset to 0, so CityActive1 computes
                // values again, and City1_AbilityOnOff is then called on the state at that index.
                // With the default -1, nothing happens.
                if (cIdx != -1)
                {
                    EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 0);
                    GameManager.CityMng.city_state[cIdx].City1_AbilityOnOff();
                }
                break;
            case (int) CITY_NUM.CITY2:
                City2DataUpdate();
                break;
            case (int) CITY_NUM.CITY3:
                City3DataUpdate();
                break;
            case (int) CITY_NUM.CITY8:
                GameManager.gm.RecoveryLevelLock();
                break;
            case (int) CITY_NUM.CITY9:
                CityActive9();
                break;
        }
    }

    #region 건설물 데이터 체크, 추출

	/// <summary>
	/// 건설 데이터가 DB에 존재하는 확인하고, 있으면 각각의 필요한 Data를 넘겨 준다.
	/// </summary>
	/// <param name="get_cCity">Type.</param>
   public object[] CityBuildingExistence(int get_cCity)
    {
        // Only the first record of the type is returned, so a second building of the same type is
        // ignored. Null means no data or no match, and a returned array always has true in slot 0.
        object[] getData = new object[7];
        if (CityData != null)
        {
            for (int i = 0; i < CityData.Length; i++)
            {
                // Every record before the match is parsed, so a non-numeric c_city anywhere before
                // it throws.
                int c_city = int.Parse(CityData[i].Obj["c_city"].Str);
				/* 해당 타입의 건물이 있는지 검사 */
                if (c_city == get_cCity)
                {
                    int c_idx = int.Parse(CityData[i].Obj["c_idx"].Str);
                    int c_level = int.Parse(CityData[i].Obj["c_level"].Str);
                    long c_build_time = long.Parse(CityData[i].Obj["c_build_time"].Str);
                    long c_time = long.Parse(CityData[i].Obj["c_time"].Str);
                    getData[0] = true; //data Exist
                    getData[1] = i; //i
                    getData[2] = c_idx; //c_idx
                    getData[3] = c_city; //c_city
                    getData[4] = c_level; //c_level
                    getData[5] = c_build_time; //c_build_time
                    getData[6] = c_time; //c_time
                    return getData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 성외곽벽(방벽)
    /// </summary>
    public int[] CityActive1()
    {
		/* 해당 건설물이 있는지 체크하고 그리고 사용자가 ON/OFF 체크 하는 곳 */
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY1);
        // Null covers both a missing CityData and the absence of a CITY1 building.
        if (build_check == null)
        {
            return null;
        }
        if ((bool)build_check[0])
        {
            // A stored 1 means building 1 is switched off, and the result is then the fixed triple
            // 0, 0, 1.
            if (EncryptedPlayerPrefs.GetInt("c1_abilityOfOff") == 1)
            {
                city_ability[0] = 0;
                city_ability[1] = 0;
                city_ability[2] = 1;
                return city_ability;
            }

            

            int c_city = (int)build_check[3];
            int c_level = (int)build_check[4];
            long c_build_time = (long)build_check[5];
            // A positive build time means the current level is still being built, so the previous
            // level counts; a building still at its first level has no effect yet.
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return null;
                }
            }

            // GameDatabase.sb is a shared builder, so it is emptied before use; e.g. type 1 gives
            // the table name city_ability_0.
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
            // Table entries begin at level 1, so level L reads element L - 1.
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];

            //특정 확률로 1뱀에 증가
            int mapSize = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
            // The table value is a percent of the map size; e.g. mapSize 1000 and value 5 give
            // minnum 50.
            float calcul01 = float.Parse(c_a) * 0.01f;
            int minnum = Mathf.RoundToInt(mapSize * calcul01);
            
            int snake = 1; //c2
            int turtle = 0; //c1
            int coin = 0; //c3
            int shuffleValue = 1;//머금고 있는 코인수
            // Runs minnum - 1 steps. snake counts up to 18, each wrap adds a coin, every 5 coins
            // add a turtle, and shuffleValue always equals snake. For minnum 50 the wraps come at
            // steps 18 and 36, ending at 0, 2, 14, so 0, 2, 16 is returned; minnum 1 or less skips
            // the loop and gives 0, 0, 3.
            for (int i = 1; i < minnum; i++)
            {
                if (snake == 18)
                {
                    coin++;
                    if (coin == 5) 
                    {
                        turtle++;
                        coin = 0;
                    }
                    snake = 0; //뱀 1마리 모두 모였다.
                    shuffleValue = 0;
                }
                shuffleValue++;
                snake++;
            }
            
            city_ability[0] = turtle;
            city_ability[1] = coin;
            city_ability[2] = shuffleValue + 2;

            return city_ability;
        }
        return null;
    }

    /// <summary>
    /// 에메랄드의 궁전
    /// </summary>
    public void City2DataUpdate()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY2);
        if (build_check == null)
        {
            return;
        }
        if ((bool)build_check[0])
        {
            // The same under-construction rule as CityActive1: the level drops by one, and nothing
            // is sent if that leaves zero.
            int c_city = (int)build_check[3];
            int c_level = (int)build_check[4];
            long c_build_time = (long)build_check[5];
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return;
                }
            }
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            
            // The table entry plus one is sent; e.g. entry 4 sends 5.
            int cal = int.Parse(c_a) + 1;
            NetworkManager.Instance.City2AbilityUpdate(cal, string.Empty);
        }
        return;
    }

    /// <summary>
    /// 성소 3
    /// </summary>
    public void City3DataUpdate()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY3);
        if (build_check == null)
        {
            return;
        }
        if ((bool)build_check[0])
        {
            int c_city = (int)build_check[3];
            int c_level = (int)build_check[4];
            long c_build_time = (long)build_check[5];
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return;
                }
            }

            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            
            // Each table unit takes 60 off 1800; e.g. entry 5 gives 1800 - 300 = 1500 and entry 30
            // gives 0.
            int cal = 1800 - int.Parse(c_a) * 60;
            NetworkManager.Instance.City3AbilityUpdate(cal);
        }
        return;
    }

    /// <summary>
    /// 성소 8
    /// </summary>
    public int CityActive8()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY8);
        if (build_check == null)
        {
            return 0;
        }
        if ((bool) build_check[0])
        {
            int c_city = (int) build_check[3];
            int c_level = (int) build_check[4];
            long c_build_time = (long) build_check[5];
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return 0;
                }
            }
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            // The entry is parsed as an integer, so a decimal string in this table would make
            // int.Parse throw.
            return int.Parse(c_a);
            
        }
        return 0;
    }


    /// <summary>
    /// Keeps the last CityActive9 result until CityActive9 runs again; readers get the stale value
    /// in between.
    /// </summary>
    public float mCityAbility9
    {
        get { return cityAbility9; }
        set { cityAbility9 = value; }
    }

    /// <summary>
    /// 성소 9
    /// </summary>
    public void CityActive9()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY9);
        if (build_check == null)
        {
            mCityAbility9 = 0;
            return;
        }
        if ((bool) build_check[0])
        {
            int c_city = (int) build_check[3];
            int c_level = (int) build_check[4];
            long c_build_time = (long) build_check[5];
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    mCityAbility9 = 0;
                    return;
                }
            }

            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            // The percent entry becomes a fraction; e.g. 15 gives 0.15. Every path through this
            // method writes the field, with 0 when no effect applies.
            mCityAbility9 = int.Parse(c_a) * 0.01f;
        }
        else
        {
            mCityAbility9 = 0;
        }
    }

    /// <summary>
    /// 성소 4
    /// </summary>
    public bool CityActive4()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY4);
        if (build_check == null)
        {
            return false;
        }
        if ((bool)build_check[0])
        {
            // Fields are read again from the record at the found index in slot 1, not from the
            // parsed values in the array.
            string c_city = CityData[(int)build_check[1]].Obj["c_city"].Str;

            // The random roll in 0 to 100 is drawn before the level checks, so it is drawn even
            // when the method then returns false.
            float randTemp = UnityEngine.Random.Range(0, 100f);

            int c_level = int.Parse(CityData[(int)build_check[1]].Obj["c_level"].Str);
            long c_build_time = long.Parse(CityData[(int)build_check[1]].Obj["c_build_time"].Str);
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return false;
                }
            }
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            string c_bname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(c_city) - 1).ToString();
            var c_a = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            float cala = float.Parse(c_a);

            // The table value acts as a percent chance; e.g. 25 succeeds when the roll is under
            // 25, about one call in four.
            if (randTemp < cala)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// 연금술 센터 10
    /// </summary>
    public int CityActive10()
    {
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY10);
        if (build_check == null)
        {
            return 0;
        }
        if ((bool)build_check[0])
        {
            // The result is the effective level itself, not a table value; e.g. level 6 still
            // building returns 5.
            int c_level = int.Parse(CityData[(int)build_check[1]].Obj["c_level"].Str);
            long c_build_time = long.Parse(CityData[(int)build_check[1]].Obj["c_build_time"].Str);
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return 0;
                }
                else
                {
                    return c_level;
                }
            }
            else
            {
                return c_level;
            }
        }
        return 0;
    }
    /// <summary>
    /// 마석 11
    /// </summary>
    public float CityActive11()
    {
        // The table entry is returned as a fraction; e.g. 20 gives 0.2, and 0 when the building is
        // absent or its first level is still building.
        object[] build_check = CityBuildingExistence((int) CITY_NUM.CITY11);
        if (build_check == null)
        {
            return 0f;
        }
        if ((bool)build_check[0])
        {
            string c_city = CityData[(int)build_check[1]].Obj["c_city"].Str;

            int c_level = int.Parse(CityData[(int)build_check[1]].Obj["c_level"].Str);
            long c_build_time = long.Parse(CityData[(int)build_check[1]].Obj["c_build_time"].Str);
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return 0f;
                }
            }
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(c_city) - 1).ToString();
            var calc = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            float sty = float.Parse(calc) * 0.01f;
            return sty;
        }
        return 0f;
    }
    /// <summary>
    /// 부스팅 타워 12
    /// </summary>
    public int CityActive12()
    {
        object[] build_check = CityBuildingExistence((int)CITY_NUM.CITY12);
        if (build_check == null)
        {
            return 0;
        }
        if ((bool)build_check[0])
        {
            string c_city = CityData[(int)build_check[1]].Obj["c_city"].Str;

            int c_level = int.Parse(CityData[(int)build_check[1]].Obj["c_level"].Str);
            long c_build_time = long.Parse(CityData[(int)build_check[1]].Obj["c_build_time"].Str);
            if (c_build_time > 0)
            {
                c_level--;
                if (c_level <= 0)
                {
                    return 0;
                }
            }
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            var c_bname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(c_city) - 1).ToString();
            var calc = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_bname)[c_level - 1];
            float sty = float.Parse(calc) * 0.01f;
            // Scales 60 by the fraction and truncates toward zero; e.g. entry 25 gives 15 and
            // entry 3 gives (int)1.8 = 1.
            return ((int)(60f * sty));
        }
        return 0;
    }
    #endregion
}
