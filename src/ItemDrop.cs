/*
 * Turns boss relic values into slot numbers and gives each slot a drop level limit that is lowered
 * by building 10's level from CityAbility. ItemTypeBoss returns a pair of a flag and slot 0, 2, 3
 * or 4, values that appear among the cases of BossKillItemDropLevel.
 */
using UnityEngine;

/// <summary>
/// 아이템 드랍 관련
/// </summary>
public class ItemDrop
{
    private static ItemDrop _itemDrop;

    public ItemDrop()
    {
    }

    public static ItemDrop getInstance()
    {
        if (_itemDrop == null)
        {
            _itemDrop = new ItemDrop();
        }
        return _itemDrop;
    }

    /// <summary>
    /// Only BOSS1, BOSS3, BOSS4 and BOSS5 give a result; any other value returns null, and a
    /// returned array always has true in slot 0.
    /// </summary>
    public object[] ItemTypeBoss(int i_Idx)
    {
        object[] getData = new object[2];

        bool _checkcheck = false;

        switch (i_Idx)
        {
            case (int)RELIC_NUM.BOSS1:
            case (int)RELIC_NUM.BOSS3:
            case (int)RELIC_NUM.BOSS4:
            case (int)RELIC_NUM.BOSS5:
                _checkcheck = true;
                break;
            default:
                return null;
        }

        if (_checkcheck)
        {
            getData[0] = true;
            switch (i_Idx)
            {
                case (int)RELIC_NUM.BOSS1:
                    getData[1] = 0;
                    break;
                case (int)RELIC_NUM.BOSS3:
                    getData[1] = 2;
                    break;
                case (int)RELIC_NUM.BOSS4:
                    getData[1] = 3;
                    break;
                case (int)RELIC_NUM.BOSS5:
                    getData[1] = 4;
                    break;
            }
            return getData;
        }
        return null;
    }

    /// <summary>
    /// 보스별 특정레벨 이하로 드롭시키기
    /// </summary>
    /// <returns>The kill item drop level.</returns>
    public int BossKillItemDropLevel(int b_Idx)
    {
        // Each limit is lowered by building 10's effective level; e.g. slot 2 with level 5 gives
        // 55. Slot 1 and unknown slots give 0.
        int city_ability_10 = CityAbility.getInstance().CityActive10();
        switch (b_Idx)
        {
            case 0:return 30-city_ability_10;
            case 1: return 0;
            case 2: return 60-city_ability_10;
            case 3: return 90-city_ability_10;
            case 4: return 120-city_ability_10;
            default: return 0;
        }
    }
}
