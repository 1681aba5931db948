/*
 * Drives one on-screen monster slot: it picks the monster's sprite and atlas, walks the slot to
 * its marching position with iTween while the map scrolls, and shows a head costume on boss
 * monsters. LateUpdate starts the move when GameManager.gm.MapMove is set. StartITween's "MoveEnd"
 * callback snaps the slot to its idle position, and MoveEnd2 then hands control back to the player
 * and starts the attack loop for the current game mode. BossAttack and BossDungeonAttack are
 * self-restarting coroutines that swap in attack sprites, apply damage through GameManager and
 * restore the costume between rounds. Costume choice reads the map rotation count and map number
 * from the "userData1" entry of GameDatabase.
 */
using UnityEngine;
using System.Collections;
using ScottGarland;

public class MonsterObjectMng : MonoBehaviour
{   
    [SerializeField]
    UIAtlas atlas_monster;
    [SerializeField]
    UIAtlas atlas_day_monster;

    /// <summary>
    /// Slot index, 0 being the front monster, used to pick idlePos, the move target in
    /// object_monMovePos and the draw depth; only slot 0 shows info, runs skills and launches boss
    /// attacks.
    /// </summary>
    public int moveposNum;
    
    public Transform enemy_aniTran;  

    public Transform enemy_sprRoot;
    
    public Animation enemy_ani;
              
    public UISprite enemy_spr;

    public Transform sprTrn;  
    
    public AnimatedAlpha enemy_aAlpha;
    
    public int map_rotateCnt;
    public int enemy_num;
    /// <summary>
    /// Full HP and current HP as BigInteger, so values beyond the range of long still compare; the
    /// attack loops stop once enemy_hp drops below zero.
    /// </summary>
    public BigInteger defalt_hp;
    public BigInteger enemy_hp;
    /// <summary>
    /// Text copies of the two HP values, refreshed only in the Windows editor by LateUpdate so they
    /// can be read in the inspector.
    /// </summary>
    [SerializeField]
    private string dHp;
    [SerializeField]
    private string nHp;
    public bool fiverMonster;
    public int treasure_type = 0;
    public int mapNum;
   
    private Hashtable tweenParam = new Hashtable();
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float duration = 1.0f;
    
    public TweenScale tScl_monster;
    public TweenColor tCor_monster;
    public iTween.LoopType loopYype;
    public Vector3 startPos;
    private Transform Target;
    private Transform ThisTrans;
    
    public Vector3[] idlePos;
    
    /// <summary>
    /// Local x offsets for sprTrn: index 0 for normal monsters and index 1 for the boss (enemy_num
    /// 20).
    /// </summary>
    Vector3[] monTypePosX = new Vector3[2]{new Vector3(-34,0,0), new Vector3(-44,0,0)};
    
    /// <summary>
    /// Per-map position and scale for the boss head costume, indexed by mapNum in the basic,
    /// boss-dungeon and pause modes.
    /// </summary>
    [SerializeField]
    Transform bHeadCosTrans;
    [SerializeField]
    Vector3[] bHeadCosScl;
    [SerializeField]
    Vector3[] bHeadCosPos;    
    /// <summary>
    /// Day-dungeon costume scale and position, indexed by DayDg_Type; stored as Vector2 and widened
    /// to Vector3 on use, so z becomes 0.
    /// </summary>
    [SerializeField]
    Vector2[] nHeadCosPos_day_dg_scl;
    [SerializeField]
    Vector2[] nHeadCosPos_day_dg_pos;    
    /// <summary>
    /// Last costume sprite name built for the basic game; it is reused when bheadCost is already
    /// chosen.
    /// </summary>
    string bHeadCosName = string.Empty;
    /// <summary>
    /// Set when this boss kill should count toward the boss collection; cleared whenever a random
    /// clear-collection costume is picked instead.
    /// </summary>
    public bool bossKillCollectionUpdate;
    public UISprite bHeadCostume;
        
    public void BossHeadCostumeReset()
    {
        this.bHeadCostume.alpha = 0f;
        this.bHeadCostume.spriteName = "No";
        this.bHeadCostume.alpha = 0f;
    } 

    
    [SerializeField]
    Color[] color_bAtck;
    /// <summary>
    /// Costume id chosen for the boss; 0 means none picked yet, which makes BossHeadCostume roll a
    /// new one.
    /// </summary>
    public int bheadCost;    

    [SerializeField]
    Color[] color_basic;
    [SerializeField]
    Color[] color_State_Posion;
    /// <summary>
    /// True while the poison pulse set up by SpriteColorAurasPosion is running.
    /// </summary>
    public bool OoraStatePosion;
    /// <summary>
    /// True from StartITween until MoveEnd2, so LateUpdate starts only one move per map scroll.
    /// </summary>
    public bool moveState;
    /// <summary>
    /// True only while a rolled boss attack is in its first half, between the roll and the damage
    /// step.
    /// </summary>
    public bool bossSprCng;    
    
    /// <summary>
    /// Prepares the slot for a new monster: it rereads the map number, randomises the scale tween
    /// speed, fades the colour in from black and hides the costume on non-boss monsters.
    /// </summary>
    public void MonsterListRefresh()
    {   
        this.mapNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));

        GameManager.StringBuilderRemove();
        // Builds "0.N" with N drawn from 2 to 6 (the upper bound of the int Range is excluded), so
        // each monster's scale tween lasts between 0.2 and 0.6 seconds.
        this.tScl_monster.duration = float.Parse(GameManager.sb.Append("0.").Append(Random.Range(2,7)).ToString());
        
        this.tCor_monster.ResetToBeginning();
        this.tCor_monster.from = Color.black;
        this.tCor_monster.to = Color.white;
        this.tCor_monster.enabled = true;

        // Boss costumes are left alone here because BossHeadCostume manages them.
        if(this.enemy_num!=20)
        {
            this.bHeadCostume.spriteName = "No";
            this.bHeadCostume.alpha = 0f;        
        }
    }
    
    void Awake()
    {
        // Caches the transform that IdlePos moves, and starts the costume hidden.
        this.ThisTrans = this.transform;
        this.bHeadCostume.alpha = 0f;
    }
    
    void IdlePos()
    {
        // idlePos needs an entry for every slot index in use.
        this.ThisTrans.localPosition = this.idlePos[this.moveposNum];
    }
    
    void LateUpdate()
    {
        // Starts the move only once per scroll; StartITween sets moveState and MoveEnd2 clears it.
        if (!this.moveState && GameManager.gm.MapMove)
        {
            this.StartITween();
        }
        
        // Mirrors HP into the serialized strings only in the editor, so builds skip the BigInteger
        // formatting.
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            this.dHp = this.defalt_hp.ToString();
            this.nHp = this.enemy_hp.ToString();
        }
    }

    /// <summary>
    /// Puts the sprite into a 0.5 second ping-pong tint between the two poison colours;
    /// SpriteColorAurasPosionDefalt undoes it.
    /// </summary>
    public void SpriteColorAurasPosion()
    {
        this.OoraStatePosion = true;
        this.tCor_monster.ResetToBeginning();
        this.tCor_monster.duration = 0.5f;
        this.tCor_monster.style = UITweener.Style.PingPong;
        this.tCor_monster.from = this.color_State_Posion[0];
        this.tCor_monster.to = this.color_State_Posion[1];
        this.tCor_monster.enabled = true;
    }

    /// <summary>
    /// Stops the tint tween first, then rearms it as a 0.1 second one-shot with the basic colours
    /// and forces the sprite back to white.
    /// </summary>
    public void SpriteColorAurasPosionDefalt()
    {
        this.tCor_monster.enabled = false;
        this.tCor_monster.ResetToBeginning();
        this.tCor_monster.duration = 0.1f;
        this.tCor_monster.style = UITweener.Style.Once;
        this.tCor_monster.from = this.color_basic[0];
        this.tCor_monster.to = this.color_basic[1];
        this.enemy_spr.color = Color.white;
        this.OoraStatePosion = false;
    }
    
    public int returnBossHeadCosNum()
    {
        return this.bheadCost;
    }
    
    /// <summary>
    /// Picks a costume id at random from the list MonsterClass returns for this rotation and map,
    /// or 0 if the list is empty; it never flags a collection update.
    /// </summary>
    void ClearCollectionRandom(int map_rtCnt, int mapNum)
    {
        this.bossKillCollectionUpdate = false;
        var regroup = MonsterClass.ClearCollectionRandom(map_rtCnt, mapNum);
        
        if(regroup.Count > 0)
        {
            int rand_result = regroup[Random.Range(0, regroup.Count)];
            this.bheadCost = rand_result;
        }
        else
        {
            this.bheadCost = 0;
        }        
    }

    /// <summary>
    /// Shows a costume on the boss according to the game mode and chooses which costume that is.
    /// </summary>
    public void BossHeadCostume()
    {
        if(GameManager.gm.gType == GameType.BasicGame)
        {
            // In the basic game a costume already showing (alpha above 0) means it was set up for
            // this boss, so it is not rolled again.
            if(this.bHeadCostume.alpha > 0f)
			{
                return;
            }

            // Index 0 of "userData1" holds the map rotation count; MonsterListRefresh reads index
            // 1 as the map number.
            int map_rtCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
            
            var checkCol =  MonsterClass.BossCollectionState(map_rtCnt, this.mapNum);

            // Costumes appear only on the boss and only from the first rotation onward; with a
            // count of 0 the else branch hides them.
            if(map_rtCnt >= 1 && this.enemy_num == 20)
            {                                
                this.bHeadCosTrans.localPosition = bHeadCosPos[mapNum];
                this.bHeadCosTrans.localScale = bHeadCosScl[mapNum];
				
                // A new costume is rolled only when none is held; otherwise the last name is shown
                // again.
                if(this.bheadCost == 0) 
				{
                    if(!checkCol)
                    {
                        // Possible collection drop: element 0 is the costume id and element 1 the
                        // chance in percent. For example {3, 25} with a roll of 10 gives costume 3
                        // and flags a collection update, while a roll of 40 falls back to
                        // ClearCollectionRandom.
                        int[] percentChk = MonsterClass.BossCollectionStar_Percent(map_rtCnt, this.mapNum);

                        if(percentChk != null)
						{
                            int percentRand = Random.Range(0, 100);                                

							if(percentChk[1] > percentRand)
							{
                                this.bheadCost = percentChk[0];
                                this.bossKillCollectionUpdate = true;
							}							
							else
							{
                                this.ClearCollectionRandom(map_rtCnt, this.mapNum);
							}							
						}
                        else if(percentChk == null)
                        {
                            this.ClearCollectionRandom(map_rtCnt, this.mapNum);
                        }
                    }
                    else
                    {
                        this.ClearCollectionRandom(map_rtCnt, this.mapNum);
                    }                    

                    GameManager.StringBuilderRemove();
                    // Sprite name is "<costume>_<map+1>", so costume 3 on map 0 becomes "3_1"; a
                    // costume of 0 gives "0_1".
                    this.bHeadCosName = GameManager.sb.Append(this.bheadCost).Append("_").Append(this.mapNum+1).ToString();                    
                    this.bHeadCostume.spriteName = this.bHeadCosName;
                    this.bHeadCostume.MakePixelPerfect();
                }
				else
				{
                    this.bHeadCostume.spriteName = this.bHeadCosName;
				}                
                this.bHeadCostume.alpha = 1f;
                
                // Starts the basic-game attack loop straight away, as the costume is set up.
                StartCoroutine(BossAttack());
            }
            else
            {
                 // A boss with no costume on rotation 0 can still count toward an incomplete
                 // collection.
                 if(!checkCol && this.enemy_num == 20)
                {
                    this.bossKillCollectionUpdate = true;
                }

                 this.bheadCost = 0;
                 this.bHeadCostume.alpha = 0f;
            }
        }
        else if(GameManager.gm.gType == GameType.BossDungeon || GameManager.gm.gType == GameType.GamePause)
        {
            // In the boss dungeon and during pause every slot gets a random costume from 1 to 10
            // (Random.Range with ints excludes 11), named like "7_2" on map 1.
            this.bHeadCosTrans.localPosition = this.bHeadCosPos[mapNum];
            this.bHeadCosTrans.localScale = this.bHeadCosScl[mapNum];                    
            
            int rand_result = Random.Range(1, 11);
            
            GameManager.StringBuilderRemove();
            this.bHeadCosName = GameManager.sb.Append(rand_result).Append("_").Append(this.mapNum+1).ToString();
            this.bHeadCostume.spriteName = this.bHeadCosName;
            this.bHeadCostume.MakePixelPerfect();
            this.bHeadCostume.alpha = 1f;
        }        
        else if(GameManager.gm.gType == GameType.DayDungeon)
        {
            if(this.enemy_num == 20)
            {
                int dg_type = GameManager.day_DglevelInit.DayDg_Type;
                // Costume variant cycles over ten levels: level 13 gives (13-1)%10 = 2, so dungeon
                // type 1 shows "1-2".
                int dg_nm = (GameManager.day_DglevelInit.DayDg_LvNumber-1)%10;

                this.bHeadCosTrans.localPosition = this.nHeadCosPos_day_dg_pos[dg_type];
                this.bHeadCosTrans.localScale = this.nHeadCosPos_day_dg_scl[dg_type];    
                        
                GameManager.StringBuilderRemove();
                this.bHeadCostume.spriteName = GameManager.sb.Append(dg_type).Append("-").Append(dg_nm).ToString();
                this.bHeadCostume.MakePixelPerfect();
                this.bHeadCostume.alpha = 1f;
            }
            else
            {
                this.bHeadCostume.alpha = 0f;
            }            
        }
    }
    
    /// <summary>
    /// Places the sprite by monster type in the basic game and the day dungeon, clearing costume
    /// state for normal monsters and running the costume setup for the boss.
    /// </summary>
    public void MonsterXpos()
    {
        if(GameManager.gm.gType == GameType.BasicGame || GameManager.gm.gType == GameType.DayDungeon)
        {
            if(this.enemy_num!=20)
            {
                this.sprTrn.localPosition = this.monTypePosX[0];

                this.bHeadCostume.spriteName = "No";
                this.bHeadCostume.alpha = 0f;   
                this.bHeadCosName = string.Empty;
                this.bHeadCostume.alpha = 0f;
            }
            else if(this.enemy_num==20)
            {
                this.sprTrn.localPosition = this.monTypePosX[1];  
                this.BossHeadCostume();
            }
        }   
    }
    
    /// <summary>
    /// Prepares the slot visually and tweens it to its marching position; the tween time follows
    /// the scroll speed of the road background.
    /// </summary>
    void StartITween()
    {
        // A monster left fully black by the fade-in tint is reset to white before it moves.
        if(this.enemy_spr.color == Color.black)
        {
            this.enemy_spr.color = Color.white;
        }
        
        this.enemy_aniTran.localEulerAngles = Vector3.zero;
        this.enemy_sprRoot.localScale = Vector3.one;                 
        
        // Nearer slots draw above farther ones and each costume sits one depth above its own
        // sprite: slot 0 gives 70 and 71, slot 2 gives 64 and 65.
        int meDepth = 70 - (this.moveposNum*3);
        this.enemy_spr.depth = meDepth;

        int hcostDepth = 71 - (this.moveposNum*3);
        this.bHeadCostume.depth = hcostDepth;
        
        MonsterXpos();          
        
        Vector3 target = GameManager.gm.object_monMovePos[this.moveposNum].position;
        // Road scroll rate x times 1.1, so the move lasts slightly longer than that value in
        // seconds.
        duration = GameManager.sMapping.uvAnimationRate_roadBg.x*1.1f;

        this.tweenParam = new Hashtable();
        this.tweenParam.Add("easetype",this.easeType);
        this.tweenParam.Add("time",this.duration);
        this.tweenParam.Add("position",target);
        // iTween sends "MoveEnd" as a message to this GameObject when the move finishes.
        this.tweenParam.Add("oncomplete","MoveEnd");

        iTween.MoveTo(this.gameObject, this.tweenParam);
        this.moveState = true;
        GameManager.sMapping.moveState = MoveState.MOVE;
        
        // Only the front monster updates the name and HP display, after a short delay scaled by
        // Time.timeScale.
        if(this.moveposNum == 0)
        {
            Invoke("MonInfoView", Time.timeScale*0.15f);
        }
    }
    
    void MonInfoView()
    {
        GameManager.gm.SetMonsterName();
        GameManager.gm.SetMonsterHp(this.enemy_hp, this.defalt_hp);
    }

    /// <summary>
    /// Called by iTween at the end of the move; it settles the slot, and for the front slot checks
    /// HP, returns the player to idle and stops the poke-ball roll, then stops the map.
    /// </summary>
    void MoveEnd()
    {
        this.enemy_sprRoot.localScale = Vector3.one;
        
        IdlePos();
        if(this.moveposNum == 0)
        {   
            GameManager.gm.MonsterListHpZeroCheck();

            if(!GameManager.gm.animation_Player.IsPlaying("P_idle"))
            {
                GameManager.gm.animation_Player.Play("P_idle");
            }

            if(GameManager.gm.ETC_ANIMATION[4]["poketball_roll"].speed != 0f)
            {
                GameManager.gm.ETC_ANIMATION[4]["poketball_roll"].speed = 0f;
            }
        }

        GameManager.sMapping.moveState = MoveState.STOP;
        MoveEnd2();

        // TouchAttack runs for every slot that finishes moving, not only the front one.
        GameManager.gm.TouchAttack(1.5f, 0);        
    }

    /// <summary>
    /// Restores play after the move; the front slot also fires one ready skill and starts its
    /// attack loop for the mode.
    /// </summary>
    void MoveEnd2()
    {
        if(this.moveposNum == 0)
        {
            GameManager.gm.SetMonsterName();
            GameManager.gm.attacktime = 0f;
            // Clearing MapMove stops LateUpdate from starting another move until the next scroll.
            GameManager.gm.MapMove = false;
            GameManager.gm.updateActionPause = false;        
        
            // A coin flip decides which skill is checked first; at most one auto skill fires, and
            // only if its cooldown is at or below 0.
            int randNum = Random.Range(0,2);
            
            if(randNum == 0)
            {
                if(GameManager.gm.timeSkillOne <= 0)
                {
                    GameManager.gm.SkillOneAutoAction();
                }
                else if(GameManager.gm.timeSkillTwoo <= 0)
                {
                    GameManager.gm.SkillTwooAutoAction();
                }                
            }
            else
            {
                if(GameManager.gm.timeSkillTwoo <= 0)
                {
                    GameManager.gm.SkillTwooAutoAction();
                }      
                else if(GameManager.gm.timeSkillOne <= 0)
                {
                    GameManager.gm.SkillOneAutoAction();
                }                              
            }
            
            if(GameManager.gm.gType == GameType.BossDungeon)
            {
                // Shows costumes and full alpha on the first four slots of now_MonsterObjList and
                // stops their idle animations, so that list needs at least four entries.
                for(int i=0; i<4; i++)
                {
                    GameManager.gm.now_MonsterObjList[i].bHeadCostume.alpha = 1f;             
                    GameManager.gm.now_MonsterObjList[i].enemy_aAlpha.alpha = 1f;
                    GameManager.gm.now_MonsterObjList[i].enemy_ani.Stop();
                }   
                StartCoroutine(BossDungeonAttack());
            }            
            else if(GameManager.gm.gType == GameType.BasicGame)
            {            
                if(this.enemy_num == 20)
                {
                    StartCoroutine(BossAttack());                
                }
            }
            else if(GameManager.gm.gType == GameType.DayDungeon)
            {
                if(this.enemy_num == 20)
                {
                    StartCoroutine(BossAttack());                
                }                
            }            
        }
        // Runs for every slot, letting LateUpdate start its next move.
        this.moveState = false;
    }

    /// <summary>
    /// Restarts the basic-game attack loop from outside; other modes ignore it.
    /// </summary>
    public void DelayBossAttackStart()
	{
        if(GameManager.gm.gType == GameType.BasicGame)
        {
            StartCoroutine(BossAttack());
        }		
	}
    
    /// <summary>
    /// Names that start with "d" come from the day-monster atlas, all others from the normal atlas;
    /// the name must not be empty because its first character is read.
    /// </summary>
    public void EnemySprite(string spName)
    {
        char[] sp = spName.ToCharArray();

        if(sp[0].ToString() == "d")
        {
            this.enemy_spr.atlas = atlas_day_monster;    
        }
        else
        {
            this.enemy_spr.atlas = atlas_monster;    
        }                
        
        this.enemy_spr.spriteName = spName;
        this.enemy_spr.MakePixelPerfect();      
    }
    
    /// <summary>
    /// Boss attack loop for the basic game and the day dungeon. Each round waits, may roll an
    /// attack that swaps sprites, plays the animations and applies damage, then restores the
    /// costume and starts itself again. It stops when the mode is the boss dungeon, the boss is
    /// gone or its HP is below zero, when the basic-game boss is not in front or the map moves, or
    /// when a paused day dungeon's HP reaches zero.
    /// </summary>
    private IEnumerator BossAttack()
    {
        if(GameManager.gm.gType == GameType.BossDungeon)
        {
            yield break;
        }
        
        this.sprTrn.localPosition = this.monTypePosX[1];  
        
        // The shared GameManager.sb is prepared by StringBuilderRemove before each chain of Append
        // calls that builds a sprite name.
        GameManager.StringBuilderRemove(); 
        this.enemy_ani.transform.eulerAngles = Vector3.zero; 

        // Defaults for the basic game: 1.7 seconds between rounds and a 50 percent attack chance.
        float wfTime = 1.7f;
        float atk_perc = 50f;
        
        switch(GameManager.gm.gType)
        {
            case GameType.BasicGame:
                // The basic-game loop ends if this slot is not the front boss or the map is
                // moving.
                if(this.moveposNum != 0 || GameManager.gm.MapMove || this.enemy_num != 20)
                {
                    yield break;
                }        
                EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").ToString());            
                break;

            case GameType.DayDungeon:
                int day = GameManager.day_DglevelInit.DayDg_Type;
                EnemySprite(GameManager.sb.Append("day_monster_").Append(day).ToString());
                atk_perc = 80f;
                
                // Random.value lies from 0 to 1, so the day-dungeon wait lies from 0.5 to 1.5
                // seconds; a value of 0.25 gives 1.25.
                wfTime = 1.5f - Random.value;
                if(wfTime <= 0.3f)
                {
                    wfTime = 0.3f;
                }                
                break;
        }        
        
        this.enemy_aAlpha.alpha = 1;
        this.bHeadCostume.alpha = 1f;        

        yield return new WaitForSeconds(wfTime);

        this.bossSprCng = false;

        // The boss may have been replaced or killed during the wait.
        if(this.enemy_num != 20 || this.enemy_hp < 0)
        {
            yield break;
        }

        // When play is paused the attack is skipped and only the costume is restored below.
        if(!GameManager.gm.ActionPauseCheck())
        {
            if(Random.Range(0, 100) < atk_perc)
            {
                this.bossSprCng = true;
            }            
            
            // The other modes leave bTime at 0, so no attack starts in them.
            float bTime = 0f;
            switch(GameManager.gm.gType)
            {
                case GameType.BasicGame:
                    bTime = GameManager.gm.GetBossRemainderTime();
                    break;
                case GameType.DayDungeon:
                    bTime = GameManager.gm.GetBossRemainderTime();
                    break;                
            }
            
            // An attack needs a winning roll and more than one second left on the boss timer.
            if(this.bossSprCng && bTime > 1f)
            {
                this.bHeadCostume.alpha = 0f;
                this.enemy_aAlpha.alpha = 1;        
                        
                int xCnt = 10;

                this.enemy_ani.Stop();
                this.enemy_ani.transform.eulerAngles = Vector3.zero;
                    
                GameManager.StringBuilderRemove();
                switch(GameManager.gm.gType)
                {
                    case GameType.BasicGame:                        
                        EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_20").Append("_a").ToString());  
                        this.enemy_ani.Play("bossattacks");
                        
                        this.enemy_ani["bossattacks"].wrapMode = WrapMode.ClampForever;
                        this.enemy_ani["bossattacks"].speed = 1.5f;
                    
                        xCnt = 10;    
                        break;
                    
                    case GameType.DayDungeon:
                        int day = GameManager.day_DglevelInit.DayDg_Type;
                        int day_lv = GameManager.day_DglevelInit.DayDg_LvNumber;
                        
                        EnemySprite(GameManager.sb.Append("day_monster_attack_").Append(day).ToString());  
                        
                        this.enemy_ani.Play("bossattacks_day");
                        
                        this.enemy_ani["bossattacks_day"].wrapMode = WrapMode.ClampForever;
                        this.enemy_ani["bossattacks_day"].speed = 1.5f;

                        // In the day dungeon higher levels hit harder: level 5 gives xCnt 15.
                        xCnt = 10 + day_lv;   
                        break;                        
                }       
                
                GameManager.gm.animation_Player.Play("bossA");
                GameManager.gm.animation_Player["bossA"].speed = 1.5f;
                GameManager.gm.etc_sprEffect[4].enabled = true;
                
                // Both modes time their halves from the "bossattacks" clip length.
                float atime = enemy_ani["bossattacks"].length;

                if(this.enemy_num != 20 || this.enemy_hp < 0)
                {
                    yield break;
                }

                // Damage lands halfway through the animation; bossSprCng goes back to false at
                // that point.
                yield return new WaitForSeconds(atime*0.5f);

                this.bossSprCng = false;
                 
                int gob = 1;
                long sDmg = 0;
                switch(GameManager.gm.gType)
                {
                    case GameType.BasicGame:
                        // Basic damage is (sword max damage + mDamagePoint) times (xCnt +
                        // rotations * xCnt); with 2 rotations and xCnt 10 the multiplier is 10 +
                        // 20 = 30. The result goes to CalculationMoneySave as a string with -1.
                        gob = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0))*xCnt;
                        sDmg = (long)(GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(0) + GameDatabase.GetInstance().gInfoValue.mDamagePoint)*(xCnt+gob);       
                        GameManager.gm.CalculationMoneySave(sDmg.ToString(), -1, false);
                        break;
                    
                    case GameType.DayDungeon:
                        int day_lv = GameManager.day_DglevelInit.DayDg_LvNumber-1;
                        
                        // Day-dungeon damage comes from the "dayDg_DmgLv" table at index level-1
                        // and is applied through DayDungeonKhcHp.
                        sDmg = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dayDg_DmgLv")[day_lv]);
                        GameManager.gm.DayDungeonKhcHp(sDmg);
                        break;
                        
                }
                
                // The "-amount" label in attack colours is written only while ETC_GAMEOBJECT[25]
                // is active; its animation plays either way.
                if(GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
                {
                    GameManager.StringBuilderRemove();
                    GameManager.gm.label_etc[2].text = GameManager.sb.Append("-").Append(GameManager.ConvertMoneyToString(sDmg.ToString())).ToString();
                    GameManager.gm.label_etc[2].color = color_bAtck[0];
                    GameManager.gm.label_etc[2].effectColor = color_bAtck[1];   
                }

                GameManager.gm.ETC_ANIMATION[3].Play("label_bossPlayerAttack");

                if(this.enemy_num != 20 || this.enemy_hp < 0)
                {
                    yield break;
                }

                yield return new WaitForSeconds(atime*0.5f);          
                
                // If the game is paused and the day-dungeon HP has reached zero, the normal day
                // sprite comes back and the loop ends without a restart.
                if(GameManager.gm.gType == GameType.GamePause)
                {
                    Debug.Log("END :" + GameManager.gm.day_dg_khcHp);
                    if(GameManager.gm.day_dg_khcHp <= 0L)
                    {
                        int day = GameManager.day_DglevelInit.DayDg_Type;

                        GameManager.StringBuilderRemove();
                        EnemySprite(GameManager.sb.Append("day_monster_").Append(day).ToString());
                        
                        this.sprTrn.localPosition = this.monTypePosX[1]; 
                        
                        this.enemy_aAlpha.alpha = 1;      
                        this.bHeadCostume.alpha = 1f;    
                          
                        yield break;
                    }
                }
            }
        }
        
        // Restores the costume for the next round: the stored costume and map name in the basic
        // game, the per-type placement and "type-level" name in the day dungeon.
        switch(GameManager.gm.gType)
        {
            case GameType.BasicGame:
                GameManager.StringBuilderRemove();
                this.bHeadCosName = GameManager.sb.Append(this.bheadCost).Append("_").Append(this.mapNum+1).ToString();
                this.bHeadCostume.spriteName = this.bHeadCosName;
                this.bHeadCostume.MakePixelPerfect(); 
                break;
            case GameType.DayDungeon:
                int day = GameManager.day_DglevelInit.DayDg_Type;
                int day_lv = (GameManager.day_DglevelInit.DayDg_LvNumber-1)%10;

                this.bHeadCosTrans.localPosition = (Vector3)this.nHeadCosPos_day_dg_pos[day];
                this.bHeadCosTrans.localScale = (Vector3)this.nHeadCosPos_day_dg_scl[day];    
                        
                GameManager.StringBuilderRemove();
                this.bHeadCostume.spriteName = GameManager.sb.Append(day).Append("-").Append(day_lv).ToString();
                this.bHeadCostume.MakePixelPerfect();
                break;
        }

        // Starts the next round as a new coroutine, so the loop keeps going until one of the exit
        // checks ends it.
        StartCoroutine(BossAttack());
    }    

    /// <summary>
    /// Boss-dungeon version of the attack loop: every round attacks as long as this is the front
    /// slot, the map is still, the HP is not below zero and no popup is open. Each exit puts back
    /// the plain boss sprite and full alpha.
    /// </summary>
    private IEnumerator BossDungeonAttack()
    {
        if(this.moveposNum != 0 || GameManager.gm.MapMove || this.enemy_hp < 0)
        {
            this.enemy_aAlpha.alpha = 1;        
            this.bHeadCostume.alpha = 1f;
            yield break;
        }
        
        this.sprTrn.localPosition = this.monTypePosX[1];
        
        GameManager.StringBuilderRemove();
        EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").ToString());

        this.enemy_aAlpha.alpha = 1;
        this.bHeadCostume.alpha = 1f;
        
        // Fixed one second between rounds, unlike the basic and day modes.
        yield return new WaitForSeconds(1f);
        
        if(this.moveposNum != 0 || GameManager.gm.MapMove || this.enemy_hp < 0)
        {
            GameManager.StringBuilderRemove();
            EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").ToString());
            this.enemy_aAlpha.alpha = 1;        
            this.bHeadCostume.alpha = 1f;
            yield break;
        }
            
        // Keeps the current costume sprite name so it can be put back after the attack hides it.
        string temp_costName = this.bHeadCostume.spriteName;

        if(GameManager.gm.gType == GameType.BossDungeon && !GameManager.gm.nowPopup && this.moveposNum == 0)
        {
            this.bHeadCostume.alpha = 0f;

            GameManager.StringBuilderRemove();
            EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").Append("_").Append("a").ToString());
            
            this.enemy_ani.Stop();
            this.enemy_ani.transform.eulerAngles = Vector3.zero;            
            this.enemy_ani.Play("bossattacks");
            
            this.enemy_ani["bossattacks"].wrapMode = WrapMode.ClampForever;
            this.enemy_ani["bossattacks"].speed = 1.5f;
            GameManager.gm.animation_Player.Play("bossA");
            GameManager.gm.animation_Player["bossA"].speed = 1.5f;
            GameManager.gm.etc_sprEffect[4].enabled = true;
            
            float atime = enemy_ani["bossattacks"].length;

            yield return new WaitForSeconds(atime*0.5f);
            
            // Rotations weigh 100 each here: with 1 rotation the damage multiplier is 10 + 100 =
            // 110 times (sword max damage + mDamagePoint).
            int map_RotateCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0))*100;

            long sDmg = (long)(GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(0) + GameDatabase.GetInstance().gInfoValue.mDamagePoint)*(10+map_RotateCnt);        

            GameManager.gm.CalculationMoneySave(sDmg.ToString(),-1,false);
            
            if(GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
            {
                GameManager.StringBuilderRemove();
                GameManager.gm.label_etc[2].text = GameManager.sb.Append("-").Append(GameManager.ConvertMoneyToString(sDmg.ToString())).ToString();
                GameManager.gm.label_etc[2].color = color_bAtck[0];
                GameManager.gm.label_etc[2].effectColor = color_bAtck[1];   
            }

            GameManager.gm.ETC_ANIMATION[3].Play("label_bossPlayerAttack");
        
            // Checked again after the damage because the boss may have died or the map started
            // moving during the first half.
            if(this.moveposNum != 0 || GameManager.gm.MapMove || this.enemy_hp < 0)
            {
                GameManager.StringBuilderRemove();
                EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").ToString());                
                this.enemy_aAlpha.alpha = 1;
                yield break;
            }
            
            yield return new WaitForSeconds(atime*0.5f);
        }
        
        if(this.moveposNum != 0 || GameManager.gm.MapMove || this.enemy_hp < 0)
        {
            GameManager.StringBuilderRemove();
            EnemySprite(GameManager.sb.Append("monster_").Append(this.mapNum).Append("_").Append("20").ToString());                
            this.enemy_aAlpha.alpha = 1;        
            yield break;
        }
        
        GameManager.StringBuilderRemove();
        // Puts back the saved costume; alpha stays as the attack left it until the next round sets
        // it.
        this.bHeadCostume.spriteName = temp_costName;
        this.bHeadCostume.MakePixelPerfect();
        
        StartCoroutine(BossDungeonAttack());
    }    
}
