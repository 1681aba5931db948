/*
 * Animates a reward icon in two iTween legs after a delay: first to mTargetList[0], then, one
 * second later, to mTargetList[1], where it shrinks and refreshes the matching currency display.
 * Control passes by name through Invoke and the iTween oncomplete callback, and endCount records
 * which leg has finished. The steps therefore run in the order OnEnable, MoveObject, MoveEnd,
 * MoveObject, MoveEnd, Active.
 */
using UnityEngine;
using System.Collections;

public class RewardPSG : MonoBehaviour
{
    [SerializeField] int startNumber;
    [SerializeField] float startMoveTime;

    public iTween.LoopType loopYype;
    public Vector3 startPos;
    public Transform ThisTrans;

    [SerializeField] Vector3 moveTarget;
    [SerializeField] TweenScale TS;
    [SerializeField] Transform rootTrn;
    [SerializeField] Transform[] Icon;
    [SerializeField] Transform[] mTargetList = new Transform[2];

    int endCount;

    System.Collections.Hashtable tweenParam = new System.Collections.Hashtable();
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float duration = 0.25f;

    bool first;

    void OnEnable()
    {
        endCount = 0;
        ThisTrans.localScale = Vector3.one;
        // The second target is filled lazily from GameManager's ETC_GAMEOBJECT list when the
        // inspector leaves it empty.
        if (mTargetList[1] == null)
        {
            mTargetList[1] = GameManager.gm.ETC_GAMEOBJECT[1].transform;
        }
        ThisTrans.localPosition = startPos;

        Invoke("MoveObject", startMoveTime);
    }
    void Start()
    {
        // Unity calls Start after the first OnEnable, so the sound in MoveObject waits until Start
        // has run.
        first = true;
    }

    void MoveObject()
    {
        if (endCount == 0)
        {
            if (first && GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
            {
                SoundMgr.GetInstance.etc_effect[0].Play();
            }

            moveTarget = mTargetList[0].position;
        }
        else
        {
            moveTarget = mTargetList[1].position;
        }

        tweenParam = new System.Collections.Hashtable();
        tweenParam.Clear();
        tweenParam.Add("easetype", easeType);
        tweenParam.Add("time", duration);
        tweenParam.Add("position", moveTarget);

        tweenParam.Add("oncomplete", "MoveEnd");
        iTween.MoveTo(gameObject, tweenParam);

        // Resets the scale that an earlier TweenScale shrink left at 0.1.
        ThisTrans.localScale = Vector3.one;
    }

    void MoveEnd()
    {
        switch (endCount)
        {
            case 0:
                endCount++;
                Invoke("MoveObject", 1f);
                break;

            // After the second leg, the icon shrinks from full size to 0.1 over the tween, and
            // Active runs 0.3 seconds later.
            case 1:
                TS.from = Vector3.one;
                TS.to = Vector3.one * 0.1f;
                TS.ResetToBeginning();
                TS.enabled = true;
                Invoke("Active", 0.3f);
                break;

            default:
                break;
        }
    }

    void Active()
    {
        switch (startNumber)
        {
            case 0:
                GameManager.gm.MoneyViewRefresh("potion", true);
                break;
            case 1:
                GameManager.gm.MoneyViewRefresh("ston", true);
                break;
            case 2:
                GameManager.gm.MoneyViewRefresh("money", true);
                for (int i = 0; i < Icon.Length; i++)
                {
                    Icon[i].localScale = Vector3.one;
                }
                NGUITools.SetActive(rootTrn.gameObject, false);
                break;
        }
        endCount = 0;
    }

}
