/*
 * Holds the game's audio sources and applies the saved mute option on start. Muting silences music
 * and toggles effect objects, and the option button sprite and text are updated to match.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    public AudioSource[] music;
    public AudioSource[] attack;
    public AudioSource[] attackCritical;
    public AudioSource[] ui_snd;
    public AudioSource[] etc_effect;

    // 0 = 펫소환 , 5 = 패밀리 소환
    [SerializeField] GameObject[] aEffSourceList;

    public AudioSource[] skill2_atk;

    static SoundMgr instance = null;
    public static SoundMgr GetInstance
    {
        get
        {
            if (instance == null)
            {
                // The instance is found lazily and cached. Unity's null check also treats a
                // destroyed instance as null, so a later call searches again.
                instance = FindObjectOfType(typeof(SoundMgr)) as SoundMgr;

                if (instance == null)
                {
                    Debug.Log("Nothing");
                    return null;
                }
            }
            return instance;
        }
    }

    void Start()
    {
        // GetInt returns 0 when the key is missing, so a fresh install starts unmuted.
        int value_option_sound = PlayerPrefs.GetInt("option_sound");
        if(value_option_sound == 0) 
            SoundAllMute(false);
        else 
            SoundAllMute(true);

        // 옵션값 갱신
        GameDatabase.GetInstance().gInfoValue.SetOption();
    }

    /// <summary>
    /// Mute only zeroes music volume and deactivates aEffSourceList objects; the attack, UI and
    /// other source arrays are left as they are.
    /// </summary>
    public void SoundAllMute(bool b)
    {
        if (b)
        {
            GameManager.gm.uspr_optionSound_bg.spriteName = "main-copy_61";
            GameManager.gm.text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[272];
            for (int i = 0; i < music.Length; i++)
            {
                music[i].volume = 0.0f;
            }
            for (int i = 0; i < aEffSourceList.Length; i++)
            {
                NGUITools.SetActive(aEffSourceList[i], false);
            }
        }
        else
        {
            GameManager.gm.uspr_optionSound_bg.spriteName = "main3_07";
            GameManager.gm.text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[271];
            for (int i = 0; i < music.Length; i++)
            {
                // Unmuting sets music to a fixed 0.5, not to any earlier volume.
                music[i].volume = 0.5f;
            }
            for (int i = 0; i < aEffSourceList.Length; i++)
            {
                NGUITools.SetActive(aEffSourceList[i], true);
            }
        }
    }

}
