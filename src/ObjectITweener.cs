/*
 * Moves a UI object with iTween toward a target chosen by typeStr each time it is enabled, then
 * carries out a type-specific finish. Awake resolves the shared target ETC_GAMEOBJECT[1] for coin,
 * skill, drop-item and reward types. OnEnable resets the start position, sets per-type options and
 * starts the tween, after a delay for ancient coins and crafted drops. TypeMoveEnd1 deactivates
 * the object or chains a second leg; the monster pocket flies to one object and then to another
 * before spawning a poke-ball monster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;

public class ObjectITweener : MonoBehaviour
{              
    private Hashtable tweenParam = new Hashtable();
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float duration = 0.25f;
    public iTween.LoopType loopYype;
    public Vector3 startPos;
    private Transform Target;
    private Transform ThisTrans;
    
    public string typeStr = string.Empty;
    [SerializeField]
    GameObject[] ETC_gameobject;
    [SerializeField]
    int number;
    
    public UISprite etcSpr;
    public UILabel etcLab;
    [SerializeField]
    TweenScale tweenScale;
    
    /// <summary>
    /// Whether the pocket came from a boss, captured at enable time from GameManager.gm.bossCheck.
    /// </summary>
    bool pocketType;
    
    void Awake()
    {   
        // "monsterdiepocket" gets no target here because OnEnable sets it each time.
        switch(this.typeStr)
        {
            case "coinITween":
            case "skill2":            
            case "skill1":
                this.Target = GameManager.gm.ETC_GAMEOBJECT[1].transform;
                this.ThisTrans = this.transform;
                break;
            case "monsterdiepocket":  
                this.ThisTrans = this.transform;
                break;
            case "MakingDropItem":  
            case "ancientCoin":
                this.Target = GameManager.gm.ETC_GAMEOBJECT[1].transform;
                break;
            case "city_fp_reward":
                this.Target = GameManager.gm.ETC_GAMEOBJECT[1].transform;
                this.ThisTrans = this.transform;
                break;
        }
    }
    
    void OnEnable()
    {
        // Resetting to startPos lets a pooled object replay its flight every time it is
        // reactivated.
        this.transform.localPosition = this.startPos;        

        switch(this.typeStr)
        {
            case "coinITween":
                break;
            case "monsterdiepocket":
                this.pocketType = GameManager.gm.bossCheck;
                // Duration is reset to 1 on each enable, so the second leg's scaling in
                // TypeMoveEnd1 never compounds across uses.
                this.duration = 1f;
                this.Target = this.ETC_gameobject[0].transform;
                break;
            case "MakingDropItem":    
            case "ancientCoin":
            case "city_fp_reward":
                // Drop and reward types also grow from half size to full size while they wait or
                // fly.
                this.tweenScale.ResetToBeginning();
                this.tweenScale.from = Vector3.one*0.5f;
                this.tweenScale.to = Vector3.one;
                this.tweenScale.enabled = true;
                break;                
        }

        if(this.typeStr == "ancientCoin")
        {
            StartCoroutine(DelayITween("TypeMoveEnd1", 1.2f));
        }
        else if(this.typeStr == "MakingDropItem")
        {   
            StartCoroutine(DelayITween("TypeMoveEnd1", 0.8f));
        }
        else
        {
            StartITween("TypeMoveEnd1");        
        }
    }
    
    IEnumerator DelayITween(string endStr, float tm)
    {
        yield return new WaitForSeconds(tm);
        StartITween(endStr);
    }
    
    void OnDisable()
    {
        // Disabling the pocket component means its OnEnable, and so its flight, won't run on the
        // next activation until the component is enabled again.
        switch(this.typeStr)
        {
            case "monsterdiepocket":
                this.enabled = false;
                break;
        }
    }
    
    /// <summary>
    /// Reads the target's world position once, so the tween goes to where the target was at the
    /// start; iTween calls moveEndStr on this GameObject at the end.
    /// </summary>
    void StartITween(string moveEndStr)
    {
        Vector3 target = this.Target.position;   
        this.tweenParam = new Hashtable();
        this.tweenParam.Add("easetype",this.easeType);
        this.tweenParam.Add("time",this.duration);     
        this.tweenParam.Add("position",target);
        this.tweenParam.Add("oncomplete",moveEndStr);
        
        iTween.MoveTo(this.gameObject, this.tweenParam);
    }    
    
    void TypeMoveEnd1()
    {   
        switch(this.typeStr)
        {    
            case "coinITween":
                NGUITools.SetActive(this.ETC_gameobject[0], false);
                NGUITools.SetActive(this.gameObject, false);
                break;
            case "monsterdiepocket":
                // Second pocket leg: 1 second times 0.2 gives 0.2 seconds toward
                // ETC_gameobject[1].
                this.duration = this.duration*0.2f;
                this.Target = this.ETC_gameobject[1].transform;
                StartITween("MoveEndMonsterPocketEnd");
                break;  
            case "skill2":
                NGUITools.SetActive(this.gameObject, false);
                break;
            case "skill1":
                NGUITools.SetActive(this.gameObject, false);
                break;               
            case "MakingDropItem":
                MakingDropItemIn();
                break;
            case "ancientCoin":
                AncientCoinDropItemIn();
                break;
            case "city_fp_reward":
                NGUITools.SetActive(this.gameObject, false);
                break;       
        }
    }
    
    void MakingDropItemIn()
    {
        GameManager.making_popup.mm_init.MMI_ListRef("item");
        GameManager.gm.ITweenEndEffect(this.number);
        NGUITools.SetActive(this.gameObject, false);
    }
    
    void AncientCoinDropItemIn()
    {   
        GameManager.gm.ITweenEndEffectAncentCoin("ancientCoin");
        NGUITools.SetActive(this.gameObject, false);
    }
    
    /// <summary>
    /// Spawns the boss or default poke-ball monster, makes sure object_pocketin[5] and [6] are
    /// active, refreshes the pet label and hides the pocket.
    /// </summary>
    void MoveEndMonsterPocketEnd()
    {
        if(!this.pocketType)
        {
            GameManager.gm.PocketballMonsterCreate("pocket_defalt");
        }
        else
        {   
            GameManager.gm.PocketballMonsterCreate("pocket_boss");
        }
        
        for(int i=0; i < 2; i++)
        {
            if(!GameManager.gm.object_pocketin[5+i].activeSelf)
            {
                NGUITools.SetActive(GameManager.gm.object_pocketin[5+i], true);
            }
        }
        GameManager.gm.PetLabelSet();
        NGUITools.SetActive(this.gameObject, false);
    }
}    
