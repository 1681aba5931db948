/*
 * Sets up and restarts NGUI tweens for an attack effect. Awake copies the serialized style and
 * duration onto every TweenScale, TweenAlpha and TweenPosition. Each OnEnable resets the scale and
 * alpha tweens and replays them from vector3_ts[0] to vector3_ts[1] and from alpha 0 to 1. For a
 * tween set styled Once, the component disables itself onTime seconds later, so setting enabled
 * again, as AnimationFramEvent does, replays the effect.
 */
using UnityEngine;

public class AttackSpriteEffect : MonoBehaviour
{
    public UISprite sprite_etc;
    [SerializeField]
    TweenScale[] ts;

    [SerializeField]
    float turaTime_ts;

    [SerializeField]
    Vector3[] vector3_ts;

    [SerializeField]
    TweenAlpha[] ta;

    [SerializeField]
    float turaTime_ta;

    [SerializeField]
    TweenPosition[] tp;

    [SerializeField]
    float turaTime_tp;

    [SerializeField]
    Vector3[] vector3_tp;

    [SerializeField]
    UITweener.Style UIT_style_ts;
    [SerializeField]
    UITweener.Style UIT_style_ta;
    [SerializeField]
    UITweener.Style UIT_style_tp;

    [SerializeField]
    float onTime;

    void Awake()
    {
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].style = UIT_style_ts;
            ts[i].duration = turaTime_ts;
        }
        for (int i = 0; i < ta.Length; i++)
        {
            ta[i].style = UIT_style_ta;
            ta[i].duration = turaTime_ta;
        }
        for (int i = 0; i < tp.Length; i++)
        {
            tp[i].style = UIT_style_tp;
            tp[i].duration = turaTime_tp;
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i] != null)
            {
                ts[i].style = UIT_style_ts;
                ts[i].ResetToBeginning();
                ts[i].from = vector3_ts[0];
                ts[i].to = vector3_ts[1];
                ts[i].enabled = true;
                // Scheduled only on the last element, so each Once-styled array queues one
                // EndblaFalse.
                if (i == ts.Length - 1 && UIT_style_ts == UITweener.Style.Once)
                    Invoke("EndblaFalse", onTime);
            }
        }
        for (int i = 0; i < ta.Length; i++)
        {
            if (ta[i] != null)
            {
                ta[i].style = UIT_style_ta;
                ta[i].ResetToBeginning();
                ta[i].from = 0;
                ta[i].to = 1;
                ta[i].enabled = true;
                if (i == ta.Length - 1 && UIT_style_ta == UITweener.Style.Once)
                    Invoke("EndblaFalse", onTime);
            }
        }
    }

    void EndblaFalse()
    {
        enabled = false;
    }
}
