/*
 * Runs one battle unit: UnitInit copies a hero's battle stats and skills, builds its sprite,
 * shadow and buff icon through InitPic, and links a marker object in the battle window's
 * unit-point area. A byte state in m_cState, with a start time and an optional timeout, is mapped
 * by Update to an animation prefix each frame. BuffSelf and BuffTar record timed stat changes in
 * m_Buff through the MakeBuff overloads. UpdateBuff later takes them back out through DeBuff.
 * Movement drives a TweenPosition on both the unit and its marker, with the marker's offset scaled
 * by fProportion. Attack and skill-probability cooldowns count in DateTime ticks, while the cast
 * cooldown and state timers use Unity's Time.time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class UnitAction : MonoBehaviour
{
    #region 名称定义
    /// <summary>
    /// One active timed effect: m_fValue is the exact amount that was added to the stat, so expiry
    /// can subtract the same amount, and m_lTime is the expiry moment in DateTime ticks.
    /// </summary>
    public class BuffValue
    {
        public BuffValue()
        {}
        public float m_fValue;
        public long m_lTime;
    }
    /// <summary>
    /// Callback type used for the life-time-up notification; it receives the unit's own GameObject.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    #endregion
    #region 公共变量
    /// <summary>
    /// Sprite name stem for this unit's frames; the get*AnimPrefix helpers append a one-letter
    /// state suffix to it, so it must be set before any of them is called.
    /// </summary>
    string m_pAnimSpriteName = string.Empty;
    /// <summary>
    /// Objects that DeleteAll destroys; the code shown never adds to this list.
    /// </summary>
    List<GameObject> DeleteList = new List<GameObject>();
    /// <summary>
    /// Time.time when m_cState was last entered; Update pairs it with max_state_time to end timed
    /// states.
    /// </summary>
    public float state_stime;
    /// <summary>
    /// Seconds a state may last before Update drops back to WAIT_STATE; a negative value (-1) means
    /// the state has no timeout.
    /// </summary>
    public float max_state_time;
    public byte m_cState;	//当前状态
    public UISpriteAnimation m_AnimObj;//当前播放动画
    public UISprite m_Pic;//当前图片
    public UISprite m_HPBarBg;//HP条
    public UIFilledSprite m_HPBar;//HP条
    public UISprite m_Shadow;
    public UISprite m_BuffTip;

    /// <summary>
    /// Sprite extent scaled by the hero's fSize, computed in UnitInit; the Y value places the buff
    /// icon above the unit.
    /// </summary>
    public float m_fSizeXRange;
    public float m_fSizeYRange;
    /// <summary>
    /// Ratio 560 / fIniRangeX that converts a field x-offset into a marker x-offset; for example,
    /// fIniRangeX 1120 gives 0.5, so a 100 px move shifts the marker 50 px.
    /// </summary>
    public float fProportion;

    public bool isHero;	//是不是勇士
    public bool isLeft;	//从左往右
    public bool bCastleShock;//圣殿震动
    public bool bDeath;
    //unit数据保存,计算后真实数值
    public int m_nAtk;		//攻击力
    public int m_nDef;		//防御力
    public int m_nHp;		//生命值
    public int m_nMaxHp;    //最大生命值
    public float m_fAtkSpeed;	//攻击速度
    public int m_nMoveSpeed;	//移动速度
    public int m_nFaithPoint;   //信仰
    public int m_nTenacity;		//修为
    public int m_nTenacityMax;    //修为上限
    public uint m_uAtkSkill;//普功ID
    public uint m_uCastSkill;//技能ID
    public uint m_uSpecSkill;//天赋ID
    public uint m_uLv;//武将等级
    /// <summary>
    /// One entry per effect ID: a newer buff of the same effect replaces the entry instead of
    /// stacking.
    /// </summary>
    public Dictionary<SVR_DEFINE.SKILLEFFECT, BuffValue> m_Buff = new Dictionary<SVR_DEFINE.SKILLEFFECT, BuffValue>();//Key:技能效果ID t:技能结束时间
    public _HERODATA_ m_heroGameData;
    public _SKILL_ m_AttackSkillGameData;
    public _SKILL_ m_CastSkillGameData;
    public _SKILL_ m_SpecSkillGameData;
    public _SKILLPICDATA_ m_AttackSkillPic;
    public _SKILLPICDATA_ m_CastSkillPic;
    public _SKILLPICDATA_ m_SpecialSkillPic;

    /// <summary>
    /// Attack interval in DateTime ticks, derived from m_fAtkSpeed by SetAtkCD.
    /// </summary>
    long m_nAttackCD;
    /// <summary>
    /// Tick time of the last attack; 0 after UnitInit, so the first isAttackCanCast check passes at
    /// once.
    /// </summary>
    long m_nAttackCDTimer;
    /// <summary>
    /// Tick time of the last probability roll; starts at 0, so the first IsSkillProbCanDecide check
    /// passes.
    /// </summary>
    long m_lSkillProbDecideCDBeginTime;	//技能CD开始时间
    long m_lSkillProbDecideCDTime;	//技能CD
    /// <summary>
    /// Compared against Time.time in seconds, unlike the tick-based attack timers.
    /// </summary>
    float m_fSkillNextCastTime;  //技能下次开始能放的时间
    float m_fSkillCDTime;//技能间隔CD时间

    //单位的初始属性
    int m_nATK_Base;		//攻击力
    int m_nDEF_Base;		//防御力
    int m_nHP_Base;				//生命值
    float m_fAtkSpeed_Base;		//攻击速度
    int m_nMoveSpeed_Base;	//移动速度
    int m_nFaithPoint_Base;       //信仰
    int m_nTenacity_Base;		//修为

    //从技能和天赋等带来的属性加成
    public int m_nTenacityDamage_Add;//修为伤害
    public float m_fSkillProb_Add;//技能触发率
    public int m_nGodPowerSkillPower_Add;  //神能技能威力
    public uint m_uSkillPower_Add;//条件技能威力加成
    public int m_nSkillPower_Buff;//技能威力Buff

    //从天赋带来的伤害加成
    public float m_fToBow;
    public float m_fToSword;
    public float m_fToAxe;
    public float m_fToHuman;
    public float m_fToHero;
    public float m_fToMonster;

    //单位被创建时需要给攻击者增加的信仰
    public int m_nAddFaithPointWhenInstantiate;

    public GameObject m_UnitPoint;
    /// <summary>
    /// Life timer for summoned units: Update fires onLifeTimeUp once both fields are positive and
    /// their sum has passed. A begin time of 0 counts as no timer.
    /// </summary>
    public float m_fUnitLifeBeginTime;/**<生命忠诚期开始时间*/
    public float m_fUnitLifeTimer;/**<生命忠诚期时间*/
    public VoidDelegate onLifeTimeUp; 
    #endregion

    #region 静态常量
    public const string SKILL_PIC = "OOMDATA/PARTICLE/";

    public const float PER_MOVE_PX = 1;//单位移动速度

    /// <summary>
    /// Values of m_cState. Update maps each value to an animation suffix, with knockback reusing
    /// the death suffix.
    /// </summary>
    public const byte WAIT_STATE = 0;//动画状态等待
    public const byte RUN1_STATE = 1;//动画状态往右跑
    public const byte RUN2_STATE = 2;//动画状态往左跑
    public const byte ATK_STATE = 3;//动画状态攻击1
    public const byte CAST_STATE = 4;
    public const byte DEATH_STATE = 5;//动画状态死亡
    public const byte KNOCKBACK_STATE = 6;//击飞状态
    /// <summary>
    /// Timeouts in seconds written to max_state_time by AtkAction, CastAction and knockBackAction.
    /// </summary>
    public const float MAX_ATK_TIME = 0.5f;
    public const float MAX_CAST_TIME = 0.5f;
    public const float MAX_KNOCKBACK_TIME = 0.5f;

    public const float SHADOW_Z = 0f;
    public const float PIC_Z = 0f;
    public const float SKILL_ACT_Z = 0f;
    public const float ADD_UNIT_Z = -4;//关于召唤功能的addUnit的坐标-Z
    public const float BROKEN_GLASS_Z = -6;//关于击破玻璃效果的坐标-Z

    public const float HPBAR_X = 10f;//血槽初始化的X坐标值
    public const float HPBAR_Y = 0f;//血槽初始化的Y坐标值
    public const float HPBAR_Z = -184f;//血槽初始化的Z坐标值

    public const float HPBARBG_ADDX = -6f;//血槽底框与血槽的X轴间隔距离
    public const float HPBARBG_ADDY = 2f;//血槽底框与血槽的Y轴间隔距离
    public const float HPBARBG_ADDZ = -4f;//血槽底框与血槽的Z轴间隔距离

    /// <summary>
    /// Evaluates to -192, eight units in front of the HP bar depth.
    /// </summary>
    public const float HPDMG_Z = HPBAR_Z-8;//关于伤害大小的坐标-Z
    #endregion

    #region 位置
    /// <summary>
    /// Lane Y coordinate, set by MoveToPos and kept as the y of every later movement tween.
    /// </summary>
    public float m_fPosY = 0;
    #endregion

    void Start() 
    {
        
    }

    /// <summary>
    /// Inits the pic.
    /// </summary>
    /// <param name="fScale">F scale.</param>
    void InitPic(float fScale)
    {
        #region 创建单位对象
        GameObject gameUnitObject = new GameObject("pic_scale");
        gameUnitObject.transform.parent = this.transform;
        gameUnitObject.transform.localPosition = Vector3.zero;
        gameUnitObject.transform.localScale = new Vector3(fScale, fScale, 1f);

        GameObject picObject = new GameObject("pic");
        picObject.transform.parent = gameUnitObject.transform;
        picObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        m_AnimObj = picObject.AddComponent<UISpriteAnimation>();
        m_Pic = picObject.GetComponent<UISprite>();
        #endregion

        #region 创建影子
        GameObject shadowGroupGameObject = new GameObject("shadow_scale");
        shadowGroupGameObject.transform.parent = this.transform.parent;
        shadowGroupGameObject.transform.position = gameUnitObject.transform.parent.position;
        // Rotating 180° about Y and Z flips the shadow upside down, and the quartered Y scale
        // below flattens it onto the ground.
        shadowGroupGameObject.transform.localEulerAngles = new Vector3(0, 180, 180);

        
        shadowGroupGameObject.transform.localScale = new Vector3(fScale, fScale / 4f, 1f);

        GameObject shadowGameObject = new GameObject("shadow");
        shadowGameObject.transform.parent = shadowGroupGameObject.transform;
        shadowGameObject.transform.localPosition = Vector3.zero;
        shadowGameObject.transform.localRotation = Quaternion.identity;
        m_Shadow = shadowGameObject.AddComponent<UISprite>();
        #endregion

        #region 创建特效贴图
        // Loads the buff icon prefab and parents it to the unit, so it travels with the unit. It
        // starts with an empty sprite until UpdateBuff picks one.
        m_BuffTip = GData.dataLoadManager.LoadObject("BuffTip", "OOMGUI/BattleWnd/").GetComponent<UISprite>();
        m_BuffTip.transform.parent = this.transform;
        m_BuffTip.spriteName = string.Empty;
        m_BuffTip.gameObject.SetActive(true);
        #endregion
    }

    /// <summary>
    /// Destroys the shadow group, the HP bar and its background, and the animation object, skipping
    /// any that were never created. The unit's own GameObject and its marker are left alone.
    /// </summary>
    public void DestroyAll()
    {
        if (m_Shadow != null)
        {
            UnityEngine.Object.Destroy(m_Shadow.transform.parent.gameObject);
        }

        if (m_HPBar != null)
        {
            UnityEngine.Object.Destroy(m_HPBar.gameObject);
        }

        if (m_HPBarBg != null)
        {
            UnityEngine.Object.Destroy(m_HPBarBg.gameObject);
        }
      

        if (m_AnimObj != null)
        {
            UnityEngine.Object.Destroy(m_AnimObj.gameObject);
        }
        
    }
    /// <summary>
    /// Destroies all.需删除所有子节点
    /// </summary>
    public void DeleteAll()
    {
        // Iterates over a copy of the list; entries that are already destroyed compare equal to
        // null in Unity and are skipped.
        GameObject[] gs = DeleteList.ToArray();
        foreach (GameObject g in gs)
        {
            if (g != null)
            {
                UnityEngine.Object.Destroy(g);
            }
        }
    }

    /// <summary>
    /// Sets the atk.
    /// </summary>
    /// <param name="nBase">N base.</param>
    /// <param name="nNum">N num.</param>
    void SetAtk(int nBase, int nNum)
    {
        m_nATK_Base = nBase;
        m_nAtk = nNum;
    }

    void SetDef(int nBase, int nNum)
    {
        m_nDEF_Base = nBase;
        m_nDef = nNum;
    }

    void SetAtkSpeed(float fBase, float fAdd)
    {
        m_fAtkSpeed_Base = fBase;
        m_fAtkSpeed = fAdd;
    }

    void SetMoveSpeed(int nBase, int nNum)
    {
        m_nMoveSpeed_Base = nBase;
        m_nMoveSpeed = nNum;
    }

    /// <summary>
    /// The current HP also becomes the maximum HP, so a unit always starts at full health.
    /// </summary>
    void SetHpData(int nBase, int nNum)
    {
        m_nHP_Base = nBase;
        m_nHp = nNum;
        m_nMaxHp = nNum;
    }

    void SetFaithPoint(int nBase, int nNum)
    {
        m_nFaithPoint_Base = nBase;
        m_nFaithPoint = nNum;
    }

    /// <summary>
    /// Current tenacity also becomes the cap that ReSetTenacity restores to.
    /// </summary>
    void SetTenacity(int nBase, int nNum)
    {
        m_nTenacity_Base = nBase;
        m_nTenacity = nNum;
        m_nTenacityMax = nNum;
        
    }

    /// <summary>
    /// 消费修为
    /// </summary>
    /// <param name="nNum"></param>
    public void CostTenacity(int nNum)
    {
        // Zero or negative costs are ignored. Otherwise the value is clamped at 0; for example,
        // tenacity 30 with cost 50 gives 0.
        if (nNum <= 0)
        {
            return;
        }
        m_nTenacity = nNum >= m_nTenacity ? 0 : m_nTenacity - nNum;
    }

    /// <summary>
    /// 重置修为
    /// </summary>
    public void ReSetTenacity()
    {
        m_nTenacity = m_nTenacityMax;
    }

    /// <summary>
    /// Inits the specified herodataforbattle.
    /// </summary>
    /// <param name="herodataforbattle">Herodataforbattle.</param>
    /// <param name="bIsLeft">If set to <c>true</c> b is left.</param>
    public void UnitInit(BattleHandle.HeroDataForBattle herodataforbattle, bool bIsLeft, float fIniRangeX)
    {
        isHero = true;
        isLeft = bIsLeft;
        fProportion = 560f / fIniRangeX;
        m_heroGameData = herodataforbattle.heroGameData;

        SetAtk(herodataforbattle.nAtk_Base, herodataforbattle.nAtk);
        SetDef(herodataforbattle.nDef_Base, herodataforbattle.nDef);
        SetAtkSpeed(herodataforbattle.fAtkSpeed_Base, herodataforbattle.fAtkSpeed);
        SetMoveSpeed(herodataforbattle.nMoveSpeed_Base, herodataforbattle.nMoveSpeed);
        SetHpData(herodataforbattle.nHp_Base, herodataforbattle.nHp);
        SetFaithPoint(herodataforbattle.nFaithPoint_Base, herodataforbattle.nFaithPoint);
        SetTenacity(herodataforbattle.nTenacity_Base, herodataforbattle.nTenacity);
        
        m_uAtkSkill = herodataforbattle.uAtkSkill;
        m_uCastSkill = herodataforbattle.uCastSkill;
        m_uSpecSkill = herodataforbattle.uSpecSkill;
        this.m_uLv = herodataforbattle.m_uLv;
        m_nTenacityDamage_Add = herodataforbattle.m_nTenacityDamage_Add;
        m_fSkillProb_Add = herodataforbattle.m_fSkillProb_Add;
        m_nGodPowerSkillPower_Add= herodataforbattle.m_nGodPowerSkillPower_Add;
        m_uSkillPower_Add= herodataforbattle.m_uSkillPower_Add;

        m_fToBow = herodataforbattle.m_fToBow;
        m_fToSword = herodataforbattle.m_fToSword;
        m_fToAxe = herodataforbattle.m_fToAxe;
        m_fToHuman = herodataforbattle.m_fToHuman;
        m_fToHero = herodataforbattle.m_fToHero;
        m_fToMonster = herodataforbattle.m_fToMonster;

        m_nAddFaithPointWhenInstantiate = herodataforbattle.m_nAddFaithPointWhenInstantiate;

        if (m_uAtkSkill > 0)
        {
            m_AttackSkillGameData = _GAMEDATA_<uint, _SKILL_>.GetData(m_uAtkSkill);
            if (m_AttackSkillGameData.uSkillPicID > 0)
            {
                m_AttackSkillPic = _GAMEDATA_<uint, _SKILLPICDATA_>.GetData(m_AttackSkillGameData.uSkillPicID);
            }
        }
        // Zeroing the timer makes the first attack available immediately. SetAtkCD must follow
        // SetAtkSpeed because it reads m_fAtkSpeed.
        m_nAttackCDTimer = 0;
        SetAtkCD();
        if (m_uCastSkill > 0)
        {
            m_CastSkillGameData = _GAMEDATA_<uint, _SKILL_>.GetData(m_uCastSkill);
            if (m_CastSkillGameData.uSkillPicID > 0)
            {
                m_CastSkillPic = _GAMEDATA_<uint, _SKILLPICDATA_>.GetData(m_CastSkillGameData.uSkillPicID);
            }
            m_fSkillNextCastTime = 0f;
            // The skill's uCoolDown is used directly as seconds, because isSkillCanCast compares
            // it against Time.time.
            m_fSkillCDTime = m_CastSkillGameData.uCoolDown;
        }
        InitPic(herodataforbattle.heroGameData.fSize);

        m_AnimObj.name = "unit_anim";
        // 10 / 1.2 is about 8.33, which Convert.ToInt32 rounds to 8 frames per second for the idle
        // loop. Update later applies the same value for the wait state.
        m_AnimObj.framesPerSecond = Convert.ToInt32(10f / 1.2f);
        m_pAnimSpriteName = herodataforbattle.heroGameData.pHeroPicSprite;
        bool bFoundSprite = m_Pic.SetIconEx(getWaitAnimPrefix() + "01", herodataforbattle.heroGameData.pHeroPicAtlas, "OOMDATA/ROLE/");
        m_Shadow.SetIconEx(getWaitAnimPrefix() + "01", herodataforbattle.heroGameData.pHeroPicAtlas, "OOMDATA/ROLE/");
        m_Shadow.color = Color.black;
        m_Shadow.alpha = 0.6f;

        if (!bFoundSprite)
        {
            UnityEngine.Debug.Log("Unitinit load animation pic failed. Sprite : " + herodataforbattle.heroGameData.pHeroPicSprite +
                                  " Atlas: " + herodataforbattle.heroGameData.pHeroPicAtlas);
            // Fallback when the hero sprite is missing: the stem "1" and atlas "human01" are used
            // instead, and the picture is tinted red so the substitution is visible.
            m_pAnimSpriteName = "1"; // SetIcon did not populate spritename if not such sprite in atlas
            m_Pic.SetIconEx(getWaitAnimPrefix() + "01", "human01", "OOMDATA/ROLE/");
            m_Pic.color = new Color(1, 0, 0);
        }
        m_fSizeXRange = this.m_Pic.transform.localScale.x * herodataforbattle.heroGameData.fSize;
        m_fSizeYRange = this.m_Pic.transform.localScale.y * herodataforbattle.heroGameData.fSize;

        m_cState = WAIT_STATE;
        state_stime = Time.time;

        // Monsters get a marker with the third argument -1, other camps -5; how UnitPoint uses it
        // lies outside this class.
        if (herodataforbattle.heroGameData.cCamp == _HERODATA_.Race.MONSTER)
        {
            m_UnitPoint = new UnitPoint(this.isLeft, this.transform.parent.parent.GetComponent<BattleWnd>().m_UnitPointArea, -1f).m_UnitPoint;
        }
        else
        {
            m_UnitPoint = new UnitPoint(this.isLeft, this.transform.parent.parent.GetComponent<BattleWnd>().m_UnitPointArea, -5f).m_UnitPoint;
        }
        // Left-side units face the other way, so both the animation object and the shadow group
        // get a negated X scale.
        if (isLeft == true)
        {
            m_AnimObj.transform.localScale = new Vector3(-m_AnimObj.transform.localScale.x, m_AnimObj.transform.localScale.y, m_AnimObj.transform.localScale.z);
            m_Shadow.transform.parent.localScale = new Vector3(-1 * m_Shadow.transform.parent.localScale.x, m_Shadow.transform.parent.localScale.y, m_Shadow.transform.parent.localScale.z);
        }
        // The icon sits 20 units above the scaled sprite height, and its depth comes from the
        // atlas the hero uses.
        m_BuffTip.transform.localPosition = new Vector3(0f, m_fSizeYRange + 20f, getPosZForuffTip(m_heroGameData.pHeroPicAtlas));
        if (m_AnimObj.namePrefix != getWaitAnimPrefix())
        {
            m_AnimObj.namePrefix = getWaitAnimPrefix();
            m_AnimObj.Reset();
        }
        m_AnimObj.loop = true;
    }

    /// <summary>
    /// Returns a depth offset for the buff icon from the atlas's position in a fixed list: index i
    /// gives (i + 1) * 4. For example, "human01" gives 4 and "hero01" (index 10) gives 44. An
    /// unlisted atlas gives 4 * 26 = 104.
    /// </summary>
    float getPosZForuffTip(string AtlasName)
    {
        string[] strName = { "human01", "human02", "human03", "monster01", "monster02", "monster03", "monster04", "monster05", "monster06", "monster07", "hero01", "hero02", "hero03", "heromore01", "heromore02", "heromore03", "herobetter01", "herobetter02", "herobetter03", "herobetter04", "god01", "god02", "land01", "land02", "battleitems01" };
        for (int i = 0; i < strName.Length; i++)
        {
            if (AtlasName.Equals(strName[i]))
            {
                return (i + 1) * 4;
            }
        }

        return 4 * (strName.Length + 1);
    }

    /// <summary>
    /// DateTime ticks are 100 ns, so 10,000,000 ticks make one second. An attack speed of 2 gives
    /// 0.5 s, which is 5,000,000 ticks. The skill-probability roll reuses the same interval, so it
    /// must be recomputed whenever attack speed changes, as the BUFF6 branches do.
    /// </summary>
    void SetAtkCD()
    {
        this.m_nAttackCD = (long)((1f / m_fAtkSpeed) * 10000000);
        this.m_lSkillProbDecideCDTime = this.m_nAttackCD;//技能概率运算CD时间，注:统一直接等于普通攻击间隔CD时间
    }
    /// <summary>
    /// 设定Unit的生命周期
    /// </summary>
    /// <param name="fLifeTime"></param>
    /// <param name="timeUpCallBack"></param>
    public void SetLifeTime(float fLifeTime, VoidDelegate timeUpCallBack)
    {
        this.m_fUnitLifeBeginTime = UnityEngine.Time.time;
        this.m_fUnitLifeTimer = fLifeTime;
        this.onLifeTimeUp = timeUpCallBack;
    }

    /// <summary>
    /// 加扣血
    /// </summary>
    /// <param name="nChangeHP"></param>
    public void ChangeHP(int nChangeHP)
    {
        if (nChangeHP > 0)
        {
            this.m_nHp = this.m_nHp + nChangeHP > this.m_nMaxHp ? this.m_nMaxHp : this.m_nHp + nChangeHP;
        }
        else if (nChangeHP < 0)
        {
            this.m_nHp = this.m_nHp + nChangeHP < 0 ? 0 : this.m_nHp + nChangeHP;
        }

        if (nChangeHP != 0 && this.m_HPBar != null && this.m_nMaxHp > 0)
        {
            this.m_HPBar.fillAmount = (float)this.m_nHp / this.m_nMaxHp;
        }
    }

    /// <summary>
    /// 死亡动画：旋转飞出后渐隐，然后隐藏单位
    /// </summary>
    public IEnumerator DeahthAction()
    {
        if (m_cState == DEATH_STATE)
        {
            yield break;
        }
        m_cState = DEATH_STATE;
        state_stime = Time.time;
        max_state_time = -1;
        PlaySound("battle_fallout");

        float fSpin = isLeft ? 30f : -30f;
        float fStepX = isLeft ? -10f : 10f;
        for (int nFlyStep = 30; nFlyStep > 0; nFlyStep--)
        {
            this.transform.Rotate(new Vector3(0, 0, fSpin));
            this.transform.localPosition += new Vector3(fStepX, 5, 0);
            this.transform.localScale += new Vector3(0, 0, 0.02f);
            yield return new WaitForFixedUpdate();
        }
        for (int nFadeStep = 20; nFadeStep > 0; nFadeStep--)
        {
            m_Pic.alpha -= 0.05f;
            yield return new WaitForFixedUpdate();
        }

        DeleteAll();
        m_Shadow.transform.parent.gameObject.SetActive(false);
        m_UnitPoint.SetActive(false);
        this.gameObject.SetActive(false);
        // Stopping coroutines last ends any other routine, such as a knockback or shake, still
        // running on this now-inactive unit.
        this.StopAllCoroutines();
    }

    /// <summary>
    /// 立即死亡，没有死亡动画
    /// </summary>
    public void DeadButNoAnimation()
    {
        m_cState = DEATH_STATE;
        state_stime = Time.time;
        max_state_time = -1;
        m_nHp = 0;
        DeleteAll();
        m_Shadow.transform.parent.gameObject.SetActive(false);
        m_UnitPoint.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// True once Time.time reaches the next allowed cast time; this starts at 0, so the first check
    /// after UnitInit passes.
    /// </summary>
    public bool isSkillCanCast()
    {
        float nNowTime = Time.time;
 
        if (m_fSkillNextCastTime <= nNowTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Call after each cast; the skill becomes ready again m_fSkillCDTime seconds from now.
    /// </summary>
    public void resetSkillCDTime()
    {
        m_fSkillNextCastTime = Time.time + m_fSkillCDTime;
    }

    /// <summary>
    /// Tick-based gate for rolling the skill chance, using the same interval as attacks.
    /// </summary>
    public bool IsSkillProbCanDecide()
    {
        long nNowTime = System.DateTime.Now.Ticks;
        if (m_lSkillProbDecideCDBeginTime + m_lSkillProbDecideCDTime <= nNowTime)
        {
            return true;
        }
        return false;
    }

    public void ResetSkillProbDecideCDTime()
    {
        long nNowTime = System.DateTime.Now.Ticks;
        this.m_lSkillProbDecideCDBeginTime = nNowTime;
    }

    /// <summary>
    /// A unit carrying BUFF29 can never attack, whatever its cooldown. Otherwise an attack is ready
    /// once the last attack tick plus the interval has passed.
    /// </summary>
    public bool isAttackCanCast()
    {
        //攻击被封禁
        if (this.m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.BUFF29))
        {
            return false;
        }
        long nNowTime = System.DateTime.Now.Ticks;
        if (m_nAttackCDTimer + m_nAttackCD <= nNowTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Records now as the last attack, so the next one waits a full m_nAttackCD.
    /// </summary>
    public void resetAttackCDTime()
    {
        long nNowTime = System.DateTime.Now.Ticks;
        m_nAttackCDTimer = nNowTime;
    }

    public bool IsAtkState()
    {
        if (m_cState == ATK_STATE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stops movement, which also resets the state to WAIT_STATE, and always ends in ATK_STATE with
    /// a 0.5 s timeout. After that Update switches back to the idle animation. The coroutine
    /// finishes in its first step.
    /// </summary>
    public IEnumerator AtkAction()
    {
        MoveStop();
        if (m_cState == ATK_STATE)
        {
            m_AnimObj.Reset();
        }
        else
        {
            m_cState = ATK_STATE;
        }
        
        state_stime = Time.time;
        max_state_time = MAX_ATK_TIME;
        yield break;
    }

    /// <summary>
    /// Same pattern as AtkAction, but for the cast state and its timeout.
    /// </summary>
    public IEnumerator CastAction()
    {
        MoveStop();
        if (m_cState == CAST_STATE)
        {
            m_AnimObj.Reset();
        }
        else
        {
            m_cState = CAST_STATE;
        }
        
        state_stime = Time.time;
        max_state_time = MAX_CAST_TIME;
        yield break;
    }

    /// <summary>
    /// The bCastleShock flag blocks overlapping shakes. The unit jumps to a random offset of up to
    /// ±10 px on each axis for four frames, then returns exactly to its starting position.
    /// </summary>
    public IEnumerator CastleShock()
    {
        if (bCastleShock)
        {
            yield break;
        }
        this.bCastleShock = true;
        PlaySound("battle_facilitieshit");
        Vector3 StartPos = this.transform.localPosition;
        int nShockTimes = 4;
        while (nShockTimes > 0)
        {
          
            this.transform.localPosition = StartPos + new Vector3(TELRELIN.Utility.GetRandomFloat(-10f, 10f), TELRELIN.Utility.GetRandomFloat(-10f, 10f), 0);
            nShockTimes -= 1;
            yield return new WaitForEndOfFrame();
        }
        this.transform.localPosition = StartPos;
        this.bCastleShock = false;
        yield break;
    }

    /// <summary>
    /// Applies a skill's effect to this unit. nEffectPer is in ten-thousandths, so 2000 becomes 0.2
    /// of the matching base stat, and fEffectValue is added on top. The ref Buff comes from
    /// TryGetValue: it is null when the effect is absent, and MakeBuff then allocates one. Unlisted
    /// effects are logged as table errors.
    /// </summary>
    public void BuffSelf(_SKILL_ Skill)
    {
        BuffValue Buff = new BuffValue();
        bool bIsHad = m_Buff.TryGetValue(Skill.nEffect, out Buff);
        float fParam = 0f;
        if (Skill.nEffectPer != 0)
        {
            fParam = (float)Skill.nEffectPer / 10000f;
        }
        switch (Skill.nEffect)
        {
            case SVR_DEFINE.SKILLEFFECT.BUFF1:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nATK_Base, ref Buff, ref m_nAtk);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF2:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nDEF_Base, ref Buff, ref m_nDef);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF3:
                {
                    MakeBuffForHpOrTenacity(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nHP_Base, ref Buff, ref m_nHp, ref m_nMaxHp);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF4:
                {
                    MakeBuffForHpOrTenacity(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nTenacity_Base, ref Buff, ref m_nTenacity, ref m_nTenacityMax);
                                        
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF5:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nFaithPoint_Base, ref Buff, ref m_nFaithPoint);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF6:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_fAtkSpeed_Base, ref Buff, ref m_fAtkSpeed);
                    // The attack interval depends on attack speed, so it is recomputed right after
                    // the speed changes.
                    SetAtkCD();
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF7:
                {
                    //如果是怪物则跳过MoveSpeed的Buff
                    if (m_heroGameData.cCamp != _HERODATA_.Race.MONSTER)
                    {
                        MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nMoveSpeed_Base, ref Buff, ref m_nMoveSpeed);
                    }
                    // Movement stops even for monsters, whose speed is left unchanged; a running
                    // tween would keep its old duration otherwise.
                    MoveStop();

                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF28:
                {
                    // Effects with no stat change only record an expiry time, which marks the
                    // effect as active for m_Buff lookups.
                    MakeBuff(Skill.nEffect, Skill.uEffectTime, ref Buff);
                }
                break;
            default:
                UnityEngine.Debug.LogError("Table Error : Skill ID = " + Skill.id);
                break;
        }
    }

    /// <summary>
    /// Call regularly. Expired keys are gathered first and removed after the loop, because removing
    /// from a Dictionary while enumerating it throws. For stat effects, the stored amount is
    /// subtracted to restore the stat; BUFF24, BUFF28 and BUFF29 are simply dropped. The icon is
    /// then refreshed from what remains.
    /// </summary>
    public void UpdateBuff()
    {
        //循环查看Buff是否已经时间到
        //如果时间已到则删除Buff
        List<SVR_DEFINE.SKILLEFFECT> DeleteList = new List<SVR_DEFINE.SKILLEFFECT>();
        foreach (KeyValuePair<SVR_DEFINE.SKILLEFFECT, BuffValue> item in m_Buff)
        {
            if (item.Value.m_lTime <= System.DateTime.Now.Ticks)
            {
                DeleteList.Add(item.Key);
                switch (item.Key)
                {
                    case SVR_DEFINE.SKILLEFFECT.BUFF1:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nAtk);
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF2:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nDef);
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF3:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nHp, ref m_nMaxHp);
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF4:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nTenacity, ref m_nTenacityMax);
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF5:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nFaithPoint);
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF6:
                        {
                            DeBuff(item.Value.m_fValue, ref m_fAtkSpeed);
                            SetAtkCD();
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF7:
                        {
                            DeBuff(item.Value.m_fValue, ref m_nMoveSpeed);
                            MoveStop();
                        }
                        break; 
                    case SVR_DEFINE.SKILLEFFECT.BUFF10:
                        {
                            // These two effects are added only when a cast skill exists (see
                            // BuffTar), and they are undone under the same check.
                            if (this.m_CastSkillGameData != null)
                            {
                                DeBuff(item.Value.m_fValue, ref m_fSkillProb_Add);
                            }
                        }
                        break;
                    case SVR_DEFINE.SKILLEFFECT.BUFF11:
                        {
                            if (this.m_CastSkillGameData != null)
                            {
                                DeBuff(item.Value.m_fValue, ref m_nSkillPower_Buff);
                            }
                        }
                        break;
                }
            }
        }
        //循环删除
        foreach (SVR_DEFINE.SKILLEFFECT e in DeleteList)
        {
            m_Buff.Remove(e);
        }
        //效果BUFF图更新
        m_BuffTip.spriteName = this.CheckBuffTip();

    }

    /// <summary>
    /// 将单位向后推移一段距离（不超过最大位置）
    /// </summary>
    /// <param name="nRange"></param>
    /// <param name="fMaxPos"></param>
    public void ForEffectID23(int nRange, float fMaxPos)
    {
        float count;
        if (this.isLeft == false)
        {
            nRange *= -1;
            count = this.transform.localPosition.x + nRange;
            nRange = count >= fMaxPos ? nRange : (int)(fMaxPos - this.transform.localPosition.x);

        }
        else
        {
            count = this.transform.localPosition.x + nRange;
            nRange = count <= fMaxPos ? nRange : (int)(fMaxPos - this.transform.localPosition.x);
        }

        TweenPosition tpObject = this.gameObject.GetComponent<TweenPosition>();
        tpObject.from = new Vector3(this.transform.localPosition.x, m_fPosY, this.transform.localPosition.z);
        tpObject.to = new Vector3(this.transform.localPosition.x + nRange, m_fPosY, this.transform.localPosition.z);
        tpObject.style = UITweener.Style.Once;
        tpObject.duration = 100f / 1000f;
        tpObject.Reset();
        tpObject.enabled = true;
        tpObject.Play(true);

        TweenPosition tpPointObject = this.m_UnitPoint.GetComponent<TweenPosition>();
        tpPointObject.from = this.m_UnitPoint.transform.localPosition;
        tpPointObject.to = new Vector3(this.m_UnitPoint.transform.localPosition.x + nRange * fProportion, this.m_UnitPoint.transform.localPosition.y, this.m_UnitPoint.transform.localPosition.z);
        tpPointObject.style = UITweener.Style.Once;
        tpPointObject.duration = tpObject.duration;
        tpPointObject.Reset();
        tpPointObject.enabled = true;
        tpPointObject.Play(true);

    }

    /// <summary>
    /// Removes an expired buff by subtracting the stored amount; the int overload truncates the
    /// float first.
    /// </summary>
    public void DeBuff(float fValue, ref int nTarget)
    {
        nTarget = nTarget - (int)fValue;
    }

    public void DeBuff(float fValue, ref float fTarget)
    {
        fTarget = fTarget - fValue;
    }

    /// <summary>
    /// Lowers the cap and then clamps the current value. For example, cap 1200 becomes 1000, so a
    /// current value of 1100 drops to 1000 while 500 stays 500.
    /// </summary>
    public void DeBuff(float fValue, ref int nTarget, ref int nTargetMax)
    {
        nTargetMax = nTargetMax - (int)fValue;
        nTarget = nTarget > nTargetMax ? nTargetMax : nTarget;
    }

    //攻击对方
    //现在对己方增加buff效果也是用这个接口
    public void BuffTar(_SKILL_ Skill)
    {
        BuffValue Buff = new BuffValue();
        bool bIsHad = m_Buff.TryGetValue(Skill.nEffect, out Buff);
        float fParam = 0;
        if (Skill.nEffectPer != 0)
        {
            fParam = (float)Skill.nEffectPer / 10000f;
        }
        switch (Skill.nEffect)
        {
            case SVR_DEFINE.SKILLEFFECT.BUFF1:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nATK_Base, ref Buff, ref m_nAtk);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF2:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nDEF_Base, ref Buff, ref m_nDef);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF3:
                {
                    MakeBuffForHpOrTenacity(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nHP_Base, ref Buff, ref m_nHp, ref m_nMaxHp);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF4:
                {
                    MakeBuffForHpOrTenacity(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nTenacity_Base, ref Buff, ref m_nTenacity, ref m_nTenacityMax);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF5:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nFaithPoint_Base, ref Buff, ref m_nFaithPoint);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF6:
                {
                    MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_fAtkSpeed_Base, ref Buff, ref m_fAtkSpeed);
                    SetAtkCD();
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF7:
                {
                    //如果是怪物则跳过MoveSpeed的Buff
                    if (m_heroGameData.cCamp != _HERODATA_.Race.MONSTER)
                    {
                        MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, m_nMoveSpeed_Base, ref Buff, ref m_nMoveSpeed);
                        MoveStop();

                    }
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF10:
                {
                    if (this.m_CastSkillGameData != null)
                    {
                        // The skill's base probability and power serve as the base for percentage
                        // changes to the skill bonuses.
                        MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, (float)m_CastSkillGameData.uProb, ref Buff, ref m_fSkillProb_Add);
                    }
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF11://技能威力
                {
                    if (this.m_CastSkillGameData != null)
                    {
                        MakeBuff(Skill.nEffect, bIsHad, fParam, Skill.fEffectValue, Skill.uEffectTime, (int)m_CastSkillGameData.uPower, ref Buff, ref m_nSkillPower_Buff);
                    }
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF24:
                {
                    MakeBuff(Skill.nEffect, Skill.uEffectTime, ref Buff);
                    MoveStop();
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF28:
                {
                    MakeBuff(Skill.nEffect, Skill.uEffectTime, ref Buff);
                }
                break;
            case SVR_DEFINE.SKILLEFFECT.BUFF29:
                {
                    MakeBuff(Skill.nEffect, Skill.uEffectTime, ref Buff);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Like the int MakeBuff, but it shifts the maximum and the current value by the same
    /// difference. A +200 HP buff on 800/1000 therefore gives 1000/1200, not full health.
    /// </summary>
    void MakeBuffForHpOrTenacity(SVR_DEFINE.SKILLEFFECT nEffectID, bool bHasBuff, float fParam, float fValue, uint uTime, int nTarget, ref BuffValue Buff, ref int nBuff, ref int nBuff_Max)
    {
        int count = (int)Math.Round((float)(nTarget * fParam + fValue));

        if (bHasBuff)
        {
            if (Math.Abs(count) >= Math.Abs(Buff.m_fValue))
            {
                nBuff_Max = nBuff_Max + (count - (int)Buff.m_fValue);
                nBuff = nBuff + (count - (int)Buff.m_fValue);
                Buff.m_fValue = count;
                MakeBuff(nEffectID, uTime, ref Buff);
            }
        }
        else
        {
            Buff = new BuffValue();
            Buff.m_fValue = count;
            nBuff_Max = nBuff_Max + count;
            nBuff = nBuff + count;
            MakeBuff(nEffectID, uTime, ref Buff);
        }
    }

    /// <summary>
    /// Computes round(base * fParam + fValue). For example, base 150, fParam 0.2 and value 10 give
    /// 40. If a buff exists and the new magnitude is at least as large, only the difference is
    /// added: an old 30 becomes 40 and the stat rises by 10, and the expiry is refreshed. A weaker
    /// new buff changes nothing, not even the expiry.
    /// </summary>
    void MakeBuff(SVR_DEFINE.SKILLEFFECT nEffectID, bool bHasBuff, float fParam, float fValue, uint uTime, int nTarget, ref BuffValue Buff, ref int nBuff)
    {
        int count = (int)Math.Round((float)(nTarget * fParam + fValue));
        if (bHasBuff)
        {
            if (Math.Abs(count) >= Math.Abs(Buff.m_fValue))
            {
                nBuff = nBuff + (count - (int)Buff.m_fValue);
                Buff.m_fValue = count;
                MakeBuff(nEffectID, uTime, ref Buff);
            }
        }
        else
        {
            Buff = new BuffValue();
            Buff.m_fValue = count;
            nBuff = nBuff + count;
            MakeBuff(nEffectID, uTime, ref Buff);
        }
    }

    /// <summary>
    /// Float variant with no rounding. It compares signed values rather than magnitudes, so a
    /// larger value replaces the old one while a more negative one does not.
    /// </summary>
    void MakeBuff(SVR_DEFINE.SKILLEFFECT nEffectID, bool bHasBuff, float fParam, float fValue, uint uTime, float fTarget, ref BuffValue Buff, ref float fBuff)
    {
        float count = fTarget * fParam + fValue;
        if (bHasBuff)
        {
            if (count >= Buff.m_fValue)
            {
                fBuff = fBuff + (count - Buff.m_fValue);
                Buff.m_fValue = count;
                MakeBuff(nEffectID, uTime, ref Buff);
            }
        }
        else
        {
            Buff = new BuffValue();
            Buff.m_fValue = count;
            fBuff = fBuff + count;
            MakeBuff(nEffectID, uTime, ref Buff);
        }
    }

    /// <summary>
    /// Sets the expiry uTime seconds from now in ticks, so 5 s becomes 50,000,000 ticks. Remove
    /// before Add replaces any existing entry without a duplicate-key exception.
    /// </summary>
    void MakeBuff(SVR_DEFINE.SKILLEFFECT nEffectID, uint uTime, ref BuffValue Buff)
    {
        if (Buff == null)
        {
            Buff = new BuffValue();
        }
        Buff.m_lTime = System.DateTime.Now.Ticks + uTime * 10000000;
        this.m_Buff.Remove(nEffectID);
        this.m_Buff.Add(nEffectID, Buff);
    }

    /// <summary>
    /// Picks the icon sprite in a fixed order: the three marker effects win first. Otherwise any
    /// stat effect with a negative amount returns "Cost" at once, so dictionary order does not
    /// matter. Non-negative ones only give "Add", and no stat effects give an empty name.
    /// </summary>
    string CheckBuffTip()
    {
        //Update Buff Tip
        //MaxDef > NoAtk > LockLeg > Cost > Add
        if (m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.BUFF28))
        {
            return "MaxDef";
        }
        if (m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.BUFF29))
        {
            return "NoAtk";
        }
        if (m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.BUFF24))
        {
            return "LockLeg";
        }
        int nLabel = 0;//Label can be 0，1，2 最后根据标签来设置不同贴图
        foreach (KeyValuePair<SVR_DEFINE.SKILLEFFECT, BuffValue> item in m_Buff)
        {
            switch (item.Key)
            {
                case SVR_DEFINE.SKILLEFFECT.BUFF1:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF2:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF3:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF4:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF6:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF5:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF7:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF10:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.BUFF11:
                    {
                        nLabel = item.Value.m_fValue >= 0 ? 1 : 2;
                    }
                    break;
            }
            if (nLabel == 2)
            {
                return "Cost";
            }
        }

        if (nLabel == 0)
        {
            return string.Empty;
        }


        return "Add";
    }

    /// <summary>
    /// Ignored while already knocked back. It sets a 0.5 s knockback state, clamps the range
    /// against fMaxPos, and then pushes 100 px further in the same direction. For example, a
    /// right-side unit at x 0 with max 500 and range 100 ends 200 px along. Over 0.5 s x moves
    /// linearly while y follows sin(π·t)·100, peaking 100 px up halfway. The unit then lands
    /// exactly at the end point.
    /// </summary>
    public IEnumerator knockBackAction(float fMaxPos, float fKnockBackRange = 100f)
    {

        if (m_cState == KNOCKBACK_STATE)
        {
            yield break;
        }
        MoveStop();
        this.m_cState = KNOCKBACK_STATE;
        state_stime = Time.time;
        max_state_time = MAX_KNOCKBACK_TIME;
        if (this.isLeft == false)
        {
            fKnockBackRange = this.transform.localPosition.x + fKnockBackRange >= fMaxPos ? (int)(fMaxPos - this.transform.localPosition.x) : fKnockBackRange;
            fKnockBackRange += 100;
        }
        else
        {
            fKnockBackRange = fKnockBackRange * -1;
            fKnockBackRange = this.transform.localPosition.x + fKnockBackRange <= fMaxPos ? (int)(fMaxPos - this.transform.localPosition.x) : fKnockBackRange;
            fKnockBackRange -= 100;

        }
        Vector3 startPos = this.transform.localPosition;
        Vector3 UnitPointStartPos = this.m_UnitPoint.transform.localPosition;

        float fDurationTime = 0.5f;
        float fStartTime = Time.time;
        while (fStartTime + fDurationTime >= Time.time)
        {
            float fMovingProgress = (Time.time - fStartTime) / fDurationTime;

            float fHeight = Mathf.Sin(Mathf.PI * fMovingProgress) * 100f;
            float fWidth = fMovingProgress * fKnockBackRange;
            this.transform.localPosition = startPos + new Vector3(fWidth, fHeight, 0f);
            // The marker tracks only the horizontal part, scaled by fProportion, so it never hops.
            this.m_UnitPoint.transform.localPosition = UnitPointStartPos + new Vector3(fWidth * fProportion, 0f, 0f);
            yield return new WaitForEndOfFrame();
        }
        //落地到击退终点
        this.transform.localPosition = startPos + new Vector3(fKnockBackRange, 0f, 0f);
        this.m_UnitPoint.transform.localPosition = UnitPointStartPos + new Vector3(fKnockBackRange * fProportion, 0f, 0f);

        yield break;
    }

    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <param name="pSound">P sound.</param>
    void PlaySound(string pSound)
    {
        GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load("OOMDATA/SOUND/" + pSound, typeof(AudioClip)), GData.SoundManager.SoundVolume);
    }

    public bool isMoveState()
    {
        if (m_cState == RUN1_STATE || m_cState == RUN2_STATE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only starts from WAIT_STATE, with positive move speed and no BUFF24 lock. The tween duration
    /// is distance over speed, so 200 px at speed 100 takes 2 s. The marker tween gets the same
    /// duration and an offset scaled by fProportion, so both arrive together. Both tweens are
    /// configured before either is played.
    /// </summary>
    public void MoveAction(float fPosx)
    {
        if (m_nMoveSpeed <= 0)
        {
            return;
        }
        if (m_cState != WAIT_STATE)
        {
            return;
        }
        if (m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.BUFF24))
        {
            return;//败者之基冻结被锁定在当前位置无法移动
        }
        if (m_cState == WAIT_STATE || m_cState == RUN2_STATE)
        {
            m_cState = RUN1_STATE;
            state_stime = Time.time;
            max_state_time = -1f;
        }

        TweenPosition tpObject = this.gameObject.GetComponent<TweenPosition>();
        tpObject.from = new Vector3(this.transform.localPosition.x, this.m_fPosY, this.transform.localPosition.z);
        tpObject.to = new Vector3(fPosx, this.m_fPosY, this.transform.localPosition.z);
        float nX = Math.Abs(fPosx - this.transform.localPosition.x);
        tpObject.style = UITweener.Style.Once;
        tpObject.duration = nX / m_nMoveSpeed;//这是真正的移动周期时间
        tpObject.Reset();
        tpObject.enabled = true;

        float nXPoint = fPosx - this.transform.localPosition.x;
        TweenPosition tpPointObject = this.m_UnitPoint.GetComponent<TweenPosition>();
        tpPointObject.from = this.m_UnitPoint.transform.localPosition;
        tpPointObject.to = new Vector3(this.m_UnitPoint.transform.localPosition.x + nXPoint * fProportion, this.m_UnitPoint.transform.localPosition.y, this.m_UnitPoint.transform.localPosition.z);
        tpPointObject.style = UITweener.Style.Once;
        tpPointObject.duration = tpObject.duration;//这是真正的移动周期时间
        tpPointObject.Reset();
        tpPointObject.enabled = true;

        tpObject.Play(true);
        tpPointObject.Play(true);
       
    }

    /// <summary>
    /// Snaps the unit to a position through a zero-length tween and records the lane Y. The shadow
    /// group is offset by fPosY and fPosZ relative to where it already is, not set to them, so
    /// repeated calls accumulate on the shadow. The marker tween is also reset in place.
    /// </summary>
    public void MoveToPos(float fPosX, float fPosY, float fPosZ)
    {
        m_Shadow.transform.parent.localPosition = m_Shadow.transform.parent.localPosition + new Vector3(0, fPosY, fPosZ);
        m_fPosY = fPosY;

        TweenPosition tpObject = this.gameObject.GetComponent<TweenPosition>();
        tpObject.from = new Vector3(fPosX, fPosY, fPosZ);
        tpObject.to = new Vector3(fPosX, fPosY, fPosZ);
        tpObject.style = UITweener.Style.Once;
        tpObject.duration = 0;
        tpObject.Reset();
        tpObject.enabled = true;

        TweenPosition tpPointObject = this.m_UnitPoint.GetComponent<TweenPosition>();
        tpPointObject.from = this.m_UnitPoint.transform.localPosition;
        tpPointObject.to = this.m_UnitPoint.transform.localPosition;
        tpPointObject.style = UITweener.Style.Once;
        tpPointObject.duration = 0;//这是真正的移动周期时间
        tpPointObject.Reset();
        tpPointObject.enabled = true;

        tpObject.Play(true);
        tpPointObject.Play(true);
    }

    /// <summary>
    /// Disables both tweens so the unit and marker freeze where they are, and forces WAIT_STATE.
    /// The attack, cast, knockback and move code relies on this reset.
    /// </summary>
    public void MoveStop()
    {
        TweenPosition tpObject = this.gameObject.GetComponent<TweenPosition>();
        tpObject.enabled = false;

        TweenPosition tpPointObject = this.m_UnitPoint.GetComponent<TweenPosition>();
        tpPointObject.enabled = false;

        this.m_cState = WAIT_STATE;
        
    }

    public bool isWaitState()
    {
        if (m_cState == WAIT_STATE)
        {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update() 
    {
        //状态值处理
        m_Shadow.transform.position = new Vector3(m_Pic.transform.position.x, m_Shadow.transform.position.y, m_Shadow.transform.position.z);
        m_Shadow.spriteName = m_Pic.spriteName;
        // Ends a timed state; for example, an attack entered at t = 10 with a 0.5 s limit returns
        // to waiting once t passes 10.5. Setting -1 stops this branch from firing again.
        if (Time.time - state_stime > max_state_time && max_state_time >= 0)
        {
            m_cState = WAIT_STATE;
            max_state_time = -1;
        }
        if (m_AnimObj != null)
        {
            if (m_cState == WAIT_STATE)
            {
                // The animation is reset only when the prefix changes; resetting every frame would
                // pin it to its first frame.
                if (m_AnimObj.namePrefix != getWaitAnimPrefix())
                {
                    m_AnimObj.namePrefix = getWaitAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f / 1.2f);
                m_AnimObj.loop = true;
            }
            else if (m_cState == RUN1_STATE || m_cState == RUN2_STATE)
            {
                if (m_AnimObj.namePrefix != getRunAnimPrefix())
                {
                    m_AnimObj.namePrefix = getRunAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f);
                m_AnimObj.loop = true;
            }
            else if (m_cState == ATK_STATE)
            {
                if (m_AnimObj.namePrefix != getAtkAnimPrefix())
                {
                    m_AnimObj.namePrefix = getAtkAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f);
                m_AnimObj.loop = false;
            }
            else if (m_cState == CAST_STATE)
            {
                if (m_AnimObj.namePrefix != getCastAnimPrefix())
                {
                    m_AnimObj.namePrefix = getCastAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f);
                m_AnimObj.loop = false;
            }
            else if (m_cState == DEATH_STATE)
            {
                if (m_AnimObj.namePrefix != getDeathAnimPrefix())
                {
                    m_AnimObj.namePrefix = getDeathAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f);
                m_AnimObj.loop = true;
            }
            else if(m_cState == KNOCKBACK_STATE)
            {
                if (m_AnimObj.namePrefix != getDeathAnimPrefix())
                {
                    m_AnimObj.namePrefix = getDeathAnimPrefix();
                    m_AnimObj.Reset();
                }
                m_AnimObj.framesPerSecond = Convert.ToInt32(10f);
                m_AnimObj.loop = true;
            }
        }

        //处理生命忠诚期，临时召唤怪物的处理
        if (this.m_fUnitLifeBeginTime > 0 && this.m_fUnitLifeTimer > 0)
        {
            // Both fields are zeroed before the callback so it fires only once; HP is set to 0
            // without using ChangeHP, so the HP bar is not redrawn here.
            if (this.m_fUnitLifeBeginTime + this.m_fUnitLifeTimer <= UnityEngine.Time.time)
            {
                this.m_fUnitLifeBeginTime = 0;
                this.m_fUnitLifeTimer = 0;
                this.m_nHp = 0;
                this.onLifeTimeUp(this.gameObject);
            }
        }

    }

    /// <summary>
    /// Frame name prefixes per state: the stem plus "w", "r", "a", "c" or "h". UnitInit appends
    /// "01" to the wait prefix for the first frame.
    /// </summary>
    private string getWaitAnimPrefix()
    {
        return m_pAnimSpriteName + "w";      
    }

    private string getRunAnimPrefix()
    {
        return m_pAnimSpriteName + "r";
    }

    private string getAtkAnimPrefix()
    {
        return m_pAnimSpriteName + "a";
    }

    private string getCastAnimPrefix()
    {
        return m_pAnimSpriteName + "c";
    }

    private string getDeathAnimPrefix()
    {
        return m_pAnimSpriteName + "h";
    }
    
}
