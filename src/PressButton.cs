/*
 * Receives NGUI press events and branches on op_tag, but every case only breaks, so a press
 * changes nothing.
 */
using UnityEngine;

public class PressButton : MonoBehaviour
{
    public OnPressTag op_tag = OnPressTag.None;


    void Start()
    {

    }

    void OnPress(bool oPr)
    {
        switch (op_tag)
        {
            case OnPressTag.None:
                break;
            case OnPressTag.Screen_atk:
                break;
            case OnPressTag.Sword_rf:
                break;
        }
    }

}
