/*
 * Builds a hero's combat numbers from the static game tables (_GAMEDATA_) plus, for player heroes,
 * the player's own item, rune and team records. Each stat is kept as a table base and a separate
 * sum of additions. initByDbData serves player heroes: it reads base stats by level, then adds
 * fruit, rune, equipment and god-power bonuses, the hero's own passive special skill, and leader
 * skills from the battle god and teammates. initByIdAndLevel serves enemies and uses only table
 * data and the special skill. Only the first init call on an instance does any work. All additions
 * are summed with +=, so each call to SetSepcialSkillAdd adds again.
 */
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

namespace TELRELIN.Data
{
    /// <summary>
    /// One instance describes one hero for one battle setup; the skill references point at shared
    /// table rows.
    /// </summary>
    public class HeroStatus
    {
        public uint                                                     m_uHeroID               ; // The basic part
        public _SKILL_                                                  m_NormalAtk             ; // 普攻(攻击型武将) Or 被动技能(神通)
        public _SKILL_                                                  m_Skill                 ; // 主动技能(攻击型武将) Or 出现光柱(神通)
        public _SKILL_                                                  m_SpecialSkill          ; // 佩戴的特殊技能
        /// <summary>
        /// Filled only by initByDbData, one entry for each myth ID that the hero table lists and
        /// that has a god-power definition.
        /// </summary>
        public List<GodPower>                                           m_GodPowerList = new List<GodPower>();
        public SVR_DEFINE.RANK                                          m_cRank                 ; // 英雄的稀有度
        public _HERODATA_.Arms                                          m_Arms                  ; // 英雄的兵种类型
        public _HERODATA_.Race                                          m_Race                  ; // 英雄的阵营属性
        /// <summary>
        /// The _Base fields come straight from the hero table at the hero's level; for player
        /// heroes, fruit bonuses are folded into the attack, defence and HP bases.
        /// </summary>
        public uint                                                     m_uLv                   ;
        public float                                                    m_fAtkSpeed_Base        ;
        public uint                                                     m_uAtk_Base             ;
        public uint                                                     m_uDef_Base             ;
        public uint                                                     m_uHp_Base              ;
        public uint                                                     m_uMoveSpeed_Base       ;
        public uint                                                     m_uTenacity_Base        ;
        public int                                                      m_nColdDownTime_Base    ;
        public uint                                                     m_uFaithPoint_Base      ;
        public uint                                                     m_uTenacityDamage_Base  ; // 韧性伤害，暂时不做生效处理

        /// <summary>
        /// The _Add fields start at zero on a new instance and only grow through the init methods
        /// and SetSepcialSkillAdd; percentage bonuses are always worked out from the _Base values,
        /// so they do not compound.
        /// </summary>
        public float                                                    m_fAtkSpeed_Add         ;
        public uint                                                     m_uAtk_Add              ;
        public uint                                                     m_uDef_Add              ;
        public uint                                                     m_uHp_Add               ;
        public uint                                                     m_uMoveSpeed_Add        ;
        public int                                                      m_nFaithPoint_Add       ;
        public uint                                                     m_uSkillPower_Add       ;
        public int                                                      m_nTenacity_Add         ;
        public int                                                      m_nColdDownTime_Add     ;
        public int                                                      m_nTenacityDamage_Add   ;
        public float                                                    m_fSkillProb_Add        ; // 技能释放几率
        public int                                                      m_nGodPowerSkillPower_Add;
        /// <summary>
        /// Damage modifiers against weapon types and races, summed as raw floats from god powers
        /// and passive special skills.
        /// </summary>
        public float                                                    m_fToBow                ;
        public float                                                    m_fToSword              ;
        public float                                                    m_fToAxe                ;
        public float                                                    m_fToHuman              ;
        public float                                                    m_fToHero               ;
        public float                                                    m_fToMonster            ;
        /// <summary>
        /// Summed from god-power effect 19 and INST_FAITH passive skills.
        /// </summary>
        public int                                                      m_nAddFaithPointWhenInstantiate;
        public int                                                      m_nBattleNumAdd;

        /// <summary>
        /// Keyed by the same record keys that the hero's equip and fruit slots hold; the slot loops
        /// look items up here.
        /// </summary>
        public Dictionary<long, DB_ITEM_DATA>                           m_ItemDatas     = new Dictionary<long, DB_ITEM_DATA>     ();        
        public Dictionary<uint, DB_STAGE_DATA>                          m_StageDatas    = new Dictionary<uint, DB_STAGE_DATA>    ();
        public Dictionary<long, DB_RUNE_DATA>                           m_RuneDatas     = new Dictionary<long, DB_RUNE_DATA>     ();
        /// <summary>
        /// Used by GetOtherSepcialSkillAdd to apply leader skills of the other heroes in the team;
        /// when it is null, no teammate bonus is added.
        /// </summary>
        public Dictionary<uint, DB_HERO_DATA>                           m_BattleTeamHeroDatas = new Dictionary<uint, DB_HERO_DATA>();
        
        /// <summary>
        /// Set at the start of either init method, so an instance can be initialized only once,
        /// even if that first attempt returned false.
        /// </summary>
        bool bInited = false;

        public HeroStatus()
        {
            
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="HeroDBData">英雄的数据</param>
        /// <param name="battleTeamHeroDatas">神之前的一键上阵数据</param>
        /// <param name="itemDatas">英雄身上装备</param>
        /// <param name="stageDatas">英雄身上符石</param>
        /// <param name="runeDatas">英雄身上的符文</param>
        public bool initByDbData(DB_HERO_DATA HeroDBData, Dictionary<uint, DB_HERO_DATA> battleTeamHeroDatas = null, Dictionary<long, DB_ITEM_DATA> itemDatas = null, Dictionary<uint, DB_STAGE_DATA> stageDatas = null, Dictionary<long, DB_RUNE_DATA> runeDatas = null)
        {
            // A second init call leaves every field as it is and reports false.
            if (bInited)
            {
                return false;
            }
            bInited = true;

            // These replace the empty dictionaries set by the field initialisers. A null item or
            // rune table keeps its empty dictionary, so the fruit and slot loops below find no
            // records.
            m_ItemDatas = itemDatas ?? m_ItemDatas;
            // Stage and team tables are taken as given, null included; a null team table simply
            // turns off the teammate leader-skill pass.
            m_StageDatas = stageDatas;
            m_RuneDatas = runeDatas ?? m_RuneDatas;
            m_BattleTeamHeroDatas = battleTeamHeroDatas;

            // The equip and rune arrays are indexed at 0..2 below, so each needs at least three
            // entries; a key of 0 marks an empty slot.
            long[] arrEquipSlot = HeroDBData.GetEquips();
            long[] arrRuneSlot = HeroDBData.GetRunes();
            long[] arrFruitSlot = HeroDBData.GetFruits();

            // Set before the table lookup, so the ID stays recorded even when init fails.
            m_uHeroID = HeroDBData.uID;

            _HERODATA_ heroData = _GAMEDATA_<uint, _HERODATA_>.GetData(HeroDBData.uID);

            // A false return here or later leaves the object partly filled, and bInited stops any
            // retry on it.
            if (heroData == null)
            {
                return false;
            }
            else
            {
                m_NormalAtk = _GAMEDATA_<uint, _SKILL_>.GetData(heroData.uAtkSkill);
                if (m_NormalAtk == null)
                {
                    return false;
                }

                m_Skill = _GAMEDATA_<uint, _SKILL_>.GetData(heroData.uCastSkill);
                if (m_Skill == null)
                {
                    return false;
                }

                // A uSkill of 0 means the hero has no special skill, so a missing row is only an
                // error when an ID was given.
                m_SpecialSkill = _GAMEDATA_<uint, _SKILL_>.GetData(HeroDBData.uSkill);
                if (HeroDBData.uSkill != 0 && m_SpecialSkill == null)
                {
                    return false;
                }

                // Fruit records absent from the item table or from the item definitions are
                // skipped. Each fruit's effect array is read as [atk, def, hp]: fruits {10,5,100}
                // and {20,0,50} give 30, 5 and 150.
                uint AtkAddFromFruit    = 0;
                uint DefAddFromFruit    = 0;
                uint HPAddFromFruit     = 0;

                foreach (var itemKey in arrFruitSlot)
                {
                    DB_ITEM_DATA ItemData = null;
                    if (m_ItemDatas.TryGetValue(itemKey, out ItemData))
                    {
                        uint uItemID = ItemData.uItemID;
                        _ITEMOOM_ ItemSelfData = null;

                        ItemSelfData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(uItemID);

                        if (ItemSelfData != null)
                        {
                            uint[] arrFruitEffect = ItemSelfData.GetFruitEffect();

                            AtkAddFromFruit     += arrFruitEffect[0];
                            DefAddFromFruit     += arrFruitEffect[1];
                            HPAddFromFruit      += arrFruitEffect[2];
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

                m_uLv                       = HeroDBData.uLv;
                m_cRank                     = heroData.cRank;
                m_Arms                      = heroData.cArmyType;
                m_Race                      = heroData.cCamp;
                // The fruit totals go into the level-based base stats rather than the _Add fields,
                // so god-power and skill percentages also scale them.
                m_uAtk_Base                 = (uint)heroData.GetAtk((int)HeroDBData.uLv, AtkAddFromFruit);
                m_uDef_Base                 = (uint)heroData.GetDEF((int)HeroDBData.uLv, DefAddFromFruit);
                m_uHp_Base                  = (uint)heroData.GetHP((int)HeroDBData.uLv, HPAddFromFruit);
                m_fAtkSpeed_Base            = heroData.fAtkSpeed;
                m_uMoveSpeed_Base           = heroData.uMoveSpeed;
                m_nColdDownTime_Base        = heroData.nCoolDown;
                m_uTenacity_Base            = heroData.uTenacity;
                m_uFaithPoint_Base          = heroData.uFaithPoint;

                // Works through the three equipment slots and their paired rune slots together.
                for (int i = 0; i < 3; i++)
                {
                    long runeKey    = arrRuneSlot[i];
                    long itemKey    = arrEquipSlot[i];

                    // A non-empty slot whose record is missing fails the whole init, unlike
                    // missing fruit records, which are skipped.
                    if (itemKey != 0 && !m_ItemDatas.ContainsKey(itemKey))
                    {
                        return false;
                    }
                    else if (runeKey != 0 && !m_RuneDatas.ContainsKey(runeKey))
                    {
                        return false;
                    }

                    DB_RUNE_DATA RuneData = null;
                    if (m_RuneDatas.TryGetValue(runeKey, out RuneData))
                    {
                        _RUNE_ RuneSelfData = null;

                        // Rune levels are 1-based: a level-3 rune reads uAddNum[2]. Only the five
                        // rune types below change stats.
                        RuneSelfData = _GAMEDATA_<uint, _RUNE_>.GetData(RuneData.uRuneID);

                        if (RuneSelfData == null)
                        {
                            return false;
                        }
                        else
                        {
                            switch (RuneSelfData.Type)
                            {
                                case _RUNE_.RuneType.ATK:
                                    m_uAtk_Add  +=      RuneSelfData.uAddNum[(int)RuneData.uLv-1];
                                    break;
                                case _RUNE_.RuneType.DEF:
                                    m_uDef_Add  +=      RuneSelfData.uAddNum[(int)RuneData.uLv-1];
                                    break;
                                case _RUNE_.RuneType.HP:

                                    m_uHp_Add +=        RuneSelfData.uAddNum[(int)RuneData.uLv-1];
                                    break;

                                case _RUNE_.RuneType.FAITHPOINT:
                                    {
                                        m_nFaithPoint_Add +=    (int)RuneSelfData.uAddNum[(int)RuneData.uLv - 1];
                                    }
                                    break;
                                case _RUNE_.RuneType.SKILLPOWER:
                                    {
                                        m_uSkillPower_Add +=    RuneSelfData.uAddNum[(int)RuneData.uLv-1];
                                    }
                                    break;
                            }
                        }
                    }

                    DB_ITEM_DATA ItemData = null;
                    if (m_ItemDatas.TryGetValue(itemKey, out ItemData))
                    {
                        _ITEMOOM_ ItemSelfData = null;
                        _MOLD_ MoldData = null;
                        
                        ItemSelfData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemData.uItemID);

                        if (ItemSelfData == null)
                        {
                            return false;
                        }

                        // The item's mold decides which single stat the equipment raises, from the
                        // item's level, growth value and start value; other add types change
                        // nothing.
                        MoldData = _GAMEDATA_<uint, _MOLD_>.GetData(ItemSelfData.uMoldID);
                        if (MoldData == null)
                        {
                            return false;
                        }

                        switch (MoldData.cAddType)
                        {
                            case _MOLD_.AddType.ATK:
                                m_uAtk_Add += (uint)MoldData.GetAtk((int)ItemData.uLv, ItemData.GrowUpValue, ItemData.uStartValue);
                                break;

                            case _MOLD_.AddType.DEF:
                                m_uDef_Add += (uint)MoldData.GetDEF((int)ItemData.uLv, ItemData.GrowUpValue, ItemData.uStartValue);
                                break;

                            case _MOLD_.AddType.HP:
                                m_uHp_Add += (uint)MoldData.GetHP((int)ItemData.uLv, ItemData.GrowUpValue, ItemData.uStartValue);
                                break;

                            default:
                                break;
                        }
                    }

                }

                // Every god power gets the hero's equip and rune slot arrays; GodPower sets
                // m_bEnable, and the loop below skips disabled ones.
                List<uint> MythIDs = heroData.uMythIDs;
                foreach (var MythUID in MythIDs)
                {
                    _GODPOWER_ GodPowerData = null;
                    GodPowerData = _GAMEDATA_<uint, _GODPOWER_>.GetData(MythUID);

                    if (GodPowerData == null)
                    {
                        continue;
                    }

                    m_GodPowerList.Add(new GodPower(GodPowerData, arrEquipSlot, arrRuneSlot));
                }

                // Attack, defence and HP god powers are summed as basis points (10000 = 100%) and
                // turned into flat bonuses after the loop; the other effects add their value
                // directly.
                int AtkAddFromGod = 0;
                int DefAddFromGod = 0;
                int HPAddFromGod = 0;

                foreach (GodPower GodPowerData in m_GodPowerList)
                {
                    if (!GodPowerData.m_bEnable)
                    {
                        continue;
                    }

                    // Effect IDs not listed here, 12 among them, add nothing.
                    switch (GodPowerData.m_uEffectID)
                    {
                        case 1:     // 威天
                            AtkAddFromGod += GodPowerData.m_nAddition;
                            break;
                        case 2:     // 厚土
                            DefAddFromGod += GodPowerData.m_nAddition;
                            break;
                        case 3:     // 普降
                            HPAddFromGod += GodPowerData.m_nAddition;
                            break;
                        case 4:     // 不动
                            m_nTenacity_Add += (int)GodPowerData.m_fAddValue;
                            break;
                        case 5:     // 聚心
                            m_nFaithPoint_Add +=    (int)GodPowerData.m_fAddValue;
                            break;
                        case 6:     // 飞速
                            m_fAtkSpeed_Add += GodPowerData.m_fAddValue;
                            break;
                        case 7:     // 腾波
                            m_uMoveSpeed_Add += (uint)GodPowerData.m_fAddValue;
                            break;
                        case 8:     // 疾风
                            m_nColdDownTime_Add += (int)GodPowerData.m_fAddValue;
                            break;
                        case 9:     // 破坚
                            m_nTenacityDamage_Add += (int)GodPowerData.m_fAddValue;
                            break;
                        case 10:    // 打出
                            m_fSkillProb_Add        += GodPowerData.m_fAddValue;
                            break;
                        case 11:    // 聚气
                            m_nGodPowerSkillPower_Add += GodPowerData.m_nAddition;
                            break;
                        case 13:    // 何天最痛恨:剑系
                            m_fToSword += GodPowerData.m_fAddValue;
                            break;
                        case 14:    // 后土最痛恨:斧系
                            m_fToAxe += GodPowerData.m_fAddValue;
                            break;
                        case 15:    // 风神最痛恨:弓系
                            m_fToBow += GodPowerData.m_fAddValue;
                            break;
                        case 16:    //日夜所属种族伤害修正:怪兽种族
                            m_fToMonster += GodPowerData.m_fAddValue;
                            break;
                        case 17:    //形天所属种族伤害修正:人型种族
                            m_fToHuman += GodPowerData.m_fAddValue;
                            break;
                        case 18:    //天火所属种族伤害修正:英雄种族
                            m_fToHero += GodPowerData.m_fAddValue;
                            break;
                        case 19:
                            m_nAddFaithPointWhenInstantiate += (int)GodPowerData.m_fAddValue;
                            break;

                        default:
                            break;
                    }
                }

                // Basis points applied to the base only: base attack 1200 with 1500 points adds
                // Round(1200 * 0.15) = 180.
                m_uAtk_Add += (uint)System.Math.Round((float)m_uAtk_Base * (AtkAddFromGod / 10000f));
                m_uDef_Add += (uint)System.Math.Round((float)m_uDef_Base * (DefAddFromGod / 10000f));
                m_uHp_Add += (uint)System.Math.Round((float)m_uHp_Base * (HPAddFromGod / 10000f));

                // The hero's own special skill counts only if it is passive; leader skills of the
                // battle god and teammates are added after it.
                SetSepcialSkillAdd(m_SpecialSkill);

                GetOtherSepcialSkillAdd();
            }

            return true;
        }
        /// <summary>
        /// Enemy path: no item, stage, rune or team tables, and no fruit, rune, equipment,
        /// god-power or leader-skill bonuses. Missing skill rows leave the skill fields null
        /// without failing.
        /// </summary>
        public bool initByIdAndLevel(uint uEnemyID, uint uLevel)
        {
            if (bInited)
            {
                return false;
            }
            bInited = true;
            m_ItemDatas = null;
            m_StageDatas = null;
            m_RuneDatas = null;
            m_BattleTeamHeroDatas = null;

            _HERODATA_ heroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uEnemyID);

            if (heroData == null)
            {
                return false;
            }

            m_uLv = uLevel;

            m_NormalAtk = _GAMEDATA_<uint, _SKILL_>.GetData(heroData.uAtkSkill);

            m_Skill = _GAMEDATA_<uint, _SKILL_>.GetData(heroData.uCastSkill);

            // The special skill comes from the hero table's uSpecSkill, whereas player heroes use
            // the skill ID in their DB record.
            m_SpecialSkill = _GAMEDATA_<uint, _SKILL_>.GetData(heroData.uSpecSkill);

            m_cRank                 = heroData.cRank;
            m_Arms                  = heroData.cArmyType;
            m_Race                  = heroData.cCamp;
            // Passing 0 as the fruit bonus gives the plain level-based stats.
            m_uAtk_Base             = (uint)heroData.GetAtk((int)uLevel, 0);
            m_uDef_Base             = (uint)heroData.GetDEF((int)uLevel, 0);
            m_uHp_Base              = (uint)heroData.GetHP((int)uLevel, 0);
            m_fAtkSpeed_Base        = heroData.fAtkSpeed;
            m_uMoveSpeed_Base       = heroData.uMoveSpeed;
            m_nColdDownTime_Base    = heroData.nCoolDown;
            m_uTenacity_Base        = heroData.uTenacity;
            m_uFaithPoint_Base      = heroData.uFaithPoint;

            SetSepcialSkillAdd(m_SpecialSkill);

            return true;
        }

        /// <summary>
        /// Adds one skill's bonus to the matching _Add field. Null or non-passive skills are
        /// ignored, and unlisted effects add nothing. Calls are not guarded, so applying the same
        /// skill twice doubles its bonus.
        /// </summary>
        public void SetSepcialSkillAdd(_SKILL_ Skill)
        {
            if (Skill == null)
            {
                return;
            }

            if (Skill.cSkillType != _SKILL_.SkillType.PASSIVE)
            {
                return;
            }

            switch (Skill.nEffect)
            {
                case SVR_DEFINE.SKILLEFFECT.ATK:
                    {
                        // Flat value plus basis points of the base: fEffectValue 50 and nEffectPer
                        // 1000 on base attack 2000 give 50 + Round(2000 * 0.1) = 250. Casting
                        // fEffectValue to an integer drops its fraction.
                        m_uAtk_Add += (uint)Skill.fEffectValue + (uint)System.Math.Round((float)m_uAtk_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.DEF:
                    {
                        m_uDef_Add += (uint)Skill.fEffectValue + (uint)System.Math.Round((float)m_uDef_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.HP:
                    {
                        m_uHp_Add += (uint)Skill.fEffectValue + (uint)System.Math.Round((float)m_uHp_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.TENACITY_ADDED:
                    {
                        m_nTenacity_Add += (int)Skill.fEffectValue + (int)System.Math.Round((float)m_uTenacity_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.FAITH_ADDED:
                    {
                        m_nFaithPoint_Add += (int)Skill.fEffectValue + (int)System.Math.Round((float)m_uFaithPoint_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.ATKSPEED_ADDED:
                    {
                        // Attack speed is a float, so its percentage part is not rounded.
                        m_fAtkSpeed_Add += Skill.fEffectValue + m_fAtkSpeed_Base * (Skill.nEffectPer / 10000f);
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.MOVESPEED_ADDED:
                    {
                        m_uMoveSpeed_Add += (uint)Skill.fEffectValue + (uint)System.Math.Round((float)m_uMoveSpeed_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.ATKCOLDDOWN_ADDED:
                    {
                        // The cooldown base is already an int, so it is scaled without the float
                        // cast used above.
                        m_nColdDownTime_Add += (int)Skill.fEffectValue + (int)System.Math.Round(m_nColdDownTime_Base * (Skill.nEffectPer / 10000f));
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.TENACITYDAMAGE_ADDED:
                    {
                        // This effect and the ones after it use only the flat value; nEffectPer is
                        // ignored for them.
                        m_nTenacityDamage_Add += (int)Skill.fEffectValue;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.SKILLPROB_ADDED:
                    {
                        m_fSkillProb_Add += Skill.fEffectValue;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.SKILLPOWER_ADDED:
                    {
                        m_uSkillPower_Add += (uint)Skill.fEffectValue;
                    }
                    break;
                
                case SVR_DEFINE.SKILLEFFECT.TOSWORD:
                    {
                        m_fToSword += Skill.fEffectValue;
                    }
                    break;

                case SVR_DEFINE.SKILLEFFECT.TOAXE:
                    {
                        m_fToAxe += Skill.fEffectValue;
                    }
                    break;

                case SVR_DEFINE.SKILLEFFECT.TOBOW:
                    {
                        m_fToBow += Skill.fEffectValue;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.TOMONSTER:
                    {
                        m_fToMonster += Skill.fEffectValue;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.TOHUMAN:
                    {
                        m_fToHuman += Skill.fEffectValue;
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.TOHERO:
                    {
                        m_fToHero += Skill.fEffectValue;
                    }
                    break;

                case SVR_DEFINE.SKILLEFFECT.INST_FAITH:
                    {
                        m_nAddFaithPointWhenInstantiate += (int)Skill.fEffectValue;
                        UnityEngine.Debug.Log(m_nAddFaithPointWhenInstantiate);
                    }
                    break;
                case SVR_DEFINE.SKILLEFFECT.ADD_BATTLENUM:
                    {
                        m_nBattleNumAdd += (int)Skill.fEffectValue;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the LEADER-range special skills of the current battle god and of the other heroes
        /// in the team to this hero. It reads GData.PlayerParams, which GameMainObject.FirstSetup
        /// creates, so it has to run after that setup.
        /// </summary>
        public void GetOtherSepcialSkillAdd()
        {
            _SKILL_ SpecSkill = null;
            DB_GODHOUSE_DATA DataGodhouseData = GData.PlayerParams.FindBattleGod();
            //神
            {
                if (DataGodhouseData != null)
                {
                    uint uGodHouseID = DataGodhouseData.uGodHouseID;
                    // The god house data and its character are used without null checks here.
                    _GODHOUSE_ GodhouseData         = _GAMEDATA_<uint, _GODHOUSE_>.GetData(uGodHouseID);
                    // When the battle god's own character is this hero, the god pass adds nothing.
                    if (m_uHeroID != GodhouseData.uInCharacterTableID)
                    {
                        _HERODATA_ GodhouseCharacterData = _GAMEDATA_<uint, _HERODATA_>.GetData(GodhouseData.uInCharacterTableID);
                        // The god's skill comes from its character's table uSpecSkill, while
                        // teammates use the uSkill in their DB records.
                        SpecSkill                       = _GAMEDATA_<uint, _SKILL_>.GetData(GodhouseCharacterData.uSpecSkill);

                        // Only LEADER range skills spread to other heroes. SetSepcialSkillAdd then
                        // also requires the skill to be PASSIVE. A god with no special skill adds
                        // nothing.
                        if (SpecSkill != null && SpecSkill.cAtkType == _SKILL_.RangeType.LEADER)
                            SetSepcialSkillAdd(SpecSkill);
                    }
                }
            }

            // Cleared before the teammate pass.
            SpecSkill = null;
            if (m_BattleTeamHeroDatas != null)
            {
                // The team data can include this hero itself; its own special skill was already
                // applied above, so it is skipped here.
                foreach (var HeroData in m_BattleTeamHeroDatas)
                {
                    DB_HERO_DATA HeroDBData = HeroData.Value;
                    if (HeroDBData.uID == m_uHeroID)
                        continue;

                    SpecSkill = _GAMEDATA_<uint, _SKILL_>.GetData(HeroDBData.uSkill);

                    if (SpecSkill != null && SpecSkill.cAtkType == _SKILL_.RangeType.LEADER)
                        SetSepcialSkillAdd(SpecSkill);
                } 
            }
        }
    }

    public class OtherPlayerStatus
    {

    }
}
