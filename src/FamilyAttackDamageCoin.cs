/*
 * On enable, the label is made visible and the position tween is replayed from zero to tpToPos.
 * 0.8 seconds later this component is disabled and the label hidden.
 */
using UnityEngine;
public class FamilyAttackDamageCoin : MonoBehaviour {

    [SerializeField]
    private TweenAlpha ta;
    [SerializeField]
    private TweenPosition tp;
    [SerializeField]
    private Vector3 tpToPos;
    public UILabel uiLbl;
   

    void OnEnable()
    {
        uiLbl.alpha = 1f;
        tp.ResetToBeginning();
        tp.from = Vector3.zero;
        tp.to = tpToPos;
        tp.enabled = true;
        Invoke("EnableSetFalseTime", 0.8f);
    }

    void EnableSetFalseTime()
    {
        enabled = false;
        base.enabled = false;
        uiLbl.alpha = 0f;
    }
}
