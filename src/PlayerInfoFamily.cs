/*
 * Fills a family slot's sprite, name, level and damage labels each time the slot is enabled, with
 * a blacked-out layout when GetFamilyData returns null.
 */
using UnityEngine;

using Boomlagoon.JSON;

public class PlayerInfoFamily : MonoBehaviour
{
    [SerializeField] private int mFnumber;
    [SerializeField] private UISprite mFsprite;
    [SerializeField] private UILabel mFname;
    [SerializeField] private UILabel mFlevel;
    [SerializeField] private UILabel mFdmg;

    void OnEnable()
    {
        // 패밀리 데이터 가져오기.
        JSONObject familyData = FamilyClass.GetFamilyData(mFnumber);
        JSONObject familyInfo = FamilyClass.FamilyInfo(mFnumber);
        // familyInfo is read before the null check, so FamilyInfo must return an entry for every
        // mFnumber, even one without familyData.
        string mFname_string = familyInfo["f_name"].Str;

        mFsprite.spriteName = mFnumber.ToString();
        mFsprite.MakePixelPerfect();

        if (familyData == null)
        {            
            // The taller label plus three leading newlines moves the name lower, and the level and
            // damage labels are emptied.
            mFname.height = 200;
            mFsprite.color = Color.black;
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string mFname_string2 = GameManager.sb.Append("\n\n\n").Append(mFname_string).ToString();

            mFname.text = mFname_string2;
            mFlevel.text = string.Empty;
            mFdmg.text = string.Empty;
        }
        else
        {
            mFname.height = 50;
            // int.Parse throws if f_p_level is not a plain integer string.
            int mFnumber_level = int.Parse(familyData["f_p_level"].Str);            
            mFsprite.color = Color.white;
            mFname.text = mFname_string;

            string hej = GameDatabase.EtcStringLoad("etc_string", 559);
            string[] replace = { mFnumber_level.ToString() };
            // The level is substituted into a text template loaded from the string table rather
            // than concatenated onto it.
            mFlevel.text = GameDatabase.GetInstance().StringChangeInput(hej, replace);
            long mFnumber_damage = GameDatabase.GetInstance().gInfoValue.mFamilyDmg[mFnumber];
            string damageTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[359];

            GameManager.sb.Remove(0, GameManager.sb.Length);
            mFdmg.text = GameManager.sb.Append(damageTxt).Append(GameManager.ConvertMoneyToString(mFnumber_damage.ToString())).ToString();
        }
    }

}
