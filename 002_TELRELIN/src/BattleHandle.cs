/*
 * Runs a lane battle as a Unity component. InitBattle, or one of the scripted BattleTutorial
 * setups, reads the stage, AI, god-house, item and hero tables. It fills the player's hero slots
 * and the left side's spawn schedule, places both main castles, and then sets m_bIsBattleBegin.
 * Each frame Update calls BattleCalc, which spawns scheduled enemies on the left, lets each living
 * unit on both sides cast, attack or walk, and ends the battle when a main castle's HP drops to
 * zero or a stage time limit runs out. Damage passes from unitAttackSkill, unitCastSkill and
 * CastSkillByItem through the target searches into the unitBeHit coroutine, which changes HP,
 * awards faith points and records kills. Faith points in m_nTotalFaithPoint pay for manual skills
 * and are always written through UpdateFaithPoint, which keeps the BattleWnd buttons in step.
 */
using TELRELIN.Data;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Must sit on the same GameObject as a BattleWnd, because InitBattle fetches it with GetComponent.
/// Nearly every other method dereferences m_battleWndInstance, so a setup method has to run before
/// the battle logic can do anything.
/// </summary>
public class BattleHandle : MonoBehaviour
{
	/// <summary>
	/// Stat snapshot used to spawn one unit. Each *_Base field holds the raw status value and its
	/// partner holds the value after bonuses. nHeroCount is how many more units a player slot may
	/// spawn, and nHeroCDTime is the slot cooldown handed to BattleWnd. The m_fTo* values show up
	/// again under the same names on UnitAction, where getHeroRaceAndArmyTypeDamageRatio adds them
	/// to its 1.3 advantage multipliers.
	/// </summary>
	public class HeroDataForBattle
	{
		public int nHeroCount;

		public int nHeroCDTime;

		public int nAtk_Base;

		public int nAtk;

		public int nDef_Base;

		public int nDef;

		public int nHp_Base;

		public int nHp;

		public float fAtkSpeed_Base;

		public float fAtkSpeed;

		public int nMoveSpeed_Base;

		public int nMoveSpeed;

		public int nFaithPoint_Base;

		public int nFaithPoint;

		public int nTenacity_Base;

		public int nTenacity;

		public uint uAtkSkill;

		public uint uCastSkill;

		public uint uSpecSkill;

		public int m_nTenacityDamage_Add;

		public float m_fSkillProb_Add;

		public int m_nGodPowerSkillPower_Add;

		public uint m_uSkillPower_Add;

		public float m_fToBow;

		public float m_fToSword;

		public float m_fToAxe;

		public float m_fToHuman;

		public float m_fToHero;

		public float m_fToMonster;

		public int m_nAddFaithPointWhenInstantiate;

		public uint m_uLv;

		public _HERODATA_ heroGameData;
	}

	/// <summary>
	/// One entry of the left side's spawn schedule. Times are whole seconds, DateTime.Now.Ticks /
	/// 10000000. The first unit appears once the clock passes nInitTime, and each later one appears
	/// when it passes nLastCDTime + nCDTime. nCount units are still to spawn, and bInit turns true
	/// at the first spawn.
	/// </summary>
	public class EnemyDataForBattle
	{
		public uint uHeroID;

		public int nLevel;

		public bool bInit;

		public long nInitTime;

		public int nCDTime;

		public long nLastCDTime;

		public int nCount;
	}

	/// <summary>
	/// Chooses which tally UpdateBattleRecord changes. GetBattleResult grades the battle from the
	/// win flag and the kill list.
	/// </summary>
	private enum BattleRecordType : byte
	{
		BattleWinOrLose = 0,
		EnemyKilled = 1,
		EnemyCastleHpDamage = 2
	}

	/// <summary>
	/// Stage IDs 1, 2 and 3 are special. unitBeHit zeroes damage to right-side units on them, and
	/// EndBattle forces result 3.
	/// </summary>
	public uint m_uStageID;

	/// <summary>
	/// Stage width in stage units. getHeroInitPosX turns 100 and width minus 100 into screen X for
	/// the two spawn lines, and getTargetInDistance uses the width as its largest accepted gap.
	/// </summary>
	private int m_nStageSizeX;

	private int m_nStageSizeY;

	/// <summary>
	/// Gate for BattleCalc. A setup method sets it when setup ends, EndBattle clears it, and
	/// NextCutIn also checks it.
	/// </summary>
	private bool m_bIsBattleBegin;

	/// <summary>
	/// Toggled by PauseBattle. When it is true, BattleCalc stops right after recording the start
	/// time.
	/// </summary>
	private bool m_bIsBattlePause;

	/// <summary>
	/// Time.time of the latest pause, so that resuming can add the pause length to the time-limit
	/// end and to m_fTotalPauseTime.
	/// </summary>
	private float m_fPauseTime;

	/// <summary>
	/// Flipped by AutoBattle. While true, BattleCalc spawns every player slot that has units left
	/// and is off cooldown.
	/// </summary>
	private bool m_bIsPlayerAutoBattle;

	private BattleWnd m_battleWndInstance;

	/// <summary>
	/// Right-side units, which are the player's. Dead units stay in the list with HP at or below
	/// zero and are skipped by the loops; InitBattle and EndBattle are where the list is emptied.
	/// </summary>
	public List<UnitAction> m_RightUnitAction = new List<UnitAction>();

	/// <summary>
	/// Left-side units: the enemy castle and its spawns, kept under the same rules as
	/// m_RightUnitAction.
	/// </summary>
	public List<UnitAction> m_LeftUnitAction = new List<UnitAction>();

	/// <summary>
	/// Pre-incremented by getUnitSerialInBattle, so the first unit is named hero_unit_action1. The
	/// GameObject name serves as unit identity in the castle, god and first-unit checks.
	/// </summary>
	private int m_nUnitActionSerialCounter;

	/// <summary>
	/// Units requested by CREATE_MONSTER self-effects while the unit loops run. BattleCalc creates
	/// them after both loops and then clears the list, because adding to a unit list while it is
	/// being enumerated would throw.
	/// </summary>
	public List<WaitCreateHeroRecord> m_WaitCreateHero = new List<WaitCreateHeroRecord>();

	/// <summary>
	/// Player spawn slots keyed by button index: 0 to 7 come from the battle team and 8 onward from
	/// friend heroes.
	/// </summary>
	private Dictionary<int, HeroDataForBattle> m_HeroDataForBattleDict = new Dictionary<int, HeroDataForBattle>();

	private List<EnemyDataForBattle> m_enemyDataForBattleList = new List<EnemyDataForBattle>();

	/// <summary>
	/// Shared faith-point pool. It is set as an absolute value through UpdateFaithPoint, so callers
	/// pass the current total plus or minus a change.
	/// </summary>
	private int m_nTotalFaithPoint;

	/// <summary>
	/// Names returned by AddOneHeroByGameData for the two main castles and the summoned god.
	/// BattleCalc and unitBeHit compare unit names against them.
	/// </summary>
	private string m_pLeftMainCastleUnitActionName;

	private string m_pRightMainCastleUnitActionName;

	private string m_pGodUnitActionName;

	/// <summary>
	/// Name of the first right-side unit. The tutorial setups set it, or the first
	/// AddOneHeroByPlayerTeamIndex call does while it is still empty. BattleCalc copies that unit's
	/// X into m_fFirstRightUnitActionPosX while it lives and clears m_bFollowFirstRightUnitAction
	/// once it dies.
	/// </summary>
	public string m_pFirstRightUnitActionName = string.Empty;

	public float m_fFirstRightUnitActionPosX;

	public bool m_bFollowFirstRightUnitAction = true;

	/// <summary>
	/// Set by a BattleWinOrLose record with a positive param. GetBattleResult awards points only
	/// when it is true.
	/// </summary>
	private bool m_bRecordBattleWinOrLose;

	/// <summary>
	/// Makes the half-HP castle trigger in BattleCalc fire once per battle.
	/// </summary>
	private bool m_bCreateAllLeftUnit;

	/// <summary>
	/// Sum of the nHPDmg values that unitBeHit applies to the left main castle.
	/// </summary>
	private int m_nEnemyCastleHpDamage;

	/// <summary>
	/// Hero table ID of every left-side unit killed, one entry per kill with duplicates kept, so
	/// Count is the kill total.
	/// </summary>
	private List<int> m_RecordAllEnemyKilledList = new List<int>();

	/// <summary>
	/// Stage time-limit window in Time.time seconds. A limit is running only while both the begin
	/// and end values are non-zero; the last-shown value keeps the remaining time most recently
	/// sent to the label.
	/// </summary>
	private float m_fBattleMinLimitBeginTime;

	private float m_fBattleMinLimitEndTime;

	private float m_fBattleMinLimitLastShowTime;

	/// <summary>
	/// Pause lengths summed by PauseBattle and subtracted from the elapsed time in EndBattle.
	/// </summary>
	private float m_fTotalPauseTime;

	/// <summary>
	/// Time.time of the first BattleCalc after the battle begins; it stays 0 until then.
	/// </summary>
	private float m_fBattleStartTime;

	/// <summary>
	/// Queue of skill cut-ins. Only the head entry is started, and NextCutIn removes it and starts
	/// the next.
	/// </summary>
	private List<CutInObj> CutInList = new List<CutInObj>();

	/// <summary>
	/// The summoned god's hero ID and level, reached by following the god's rank-up chain;
	/// ManuallyCastSkillOnPos spawns the god from these.
	/// </summary>
	private uint m_uSummonGodHeroID;

	private uint m_uSummonGodHeroLevel;

	public uint m_uSummonGodSkillID;

	/// <summary>
	/// Item slot 1 and 2 state. When the Unlimited flag is set, using the item does not lower its
	/// count, and the counts are shown on the BattleWnd item buttons.
	/// </summary>
	public bool m_bUseItem1Unlimited;

	public uint m_uUseItem1SkillID;

	public int m_nUseItem1Count;

	public bool m_bUseItem2Unlimited;

	public uint m_uUseItem2SkillID;

	public int m_nUseItem2Count;

	public bool m_bIsPvPBattle;

	public long m_lPvpOppLoginId;

	private void Start()
	{
	}

	/// <summary>
	/// Runs the whole simulation once per frame. Nothing happens until m_bIsBattleBegin is set.
	/// </summary>
	private void Update()
	{
		BattleCalc();
	}

	/// <summary>
	/// Main setup. It places the player's land as the right castle, resolves the god summon and
	/// item slots, builds the hero slots, then either builds a PvP opponent from pvpOppDbData or a
	/// stage enemy from the AI table. Faith points, stage conditions and flag overrides come last,
	/// and the battle starts. pvpOppDbData is dereferenced whenever bIsPVP is true.
	/// </summary>
	public void InitBattle(int nStageSizeX, uint uStageID, bool bIsPVP = false, DB_PVP_PLAYER pvpOppDbData = null)
	{
		// Starting faith. Only the god's special skill with effect PULS_FAITH_INIT_CONST adds to
		// it before UpdateFaithPoint(num) below.
		int num = 0;
		m_battleWndInstance = this.gameObject.GetComponent<BattleWnd>();
		m_nStageSizeX = nStageSizeX;
		m_uStageID = uStageID;
		_OOMSTAGEDATA_ data = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(m_uStageID);
		_STAGEAIDATA_ data2 = _GAMEDATA_<uint, _STAGEAIDATA_>.GetData((uint)data.nAiNum);
		UnityEngine.Debug.Log("InitBattle : " + m_uStageID + " : " + data.nAiNum);
		m_RightUnitAction.Clear();
		m_LeftUnitAction.Clear();
		// The player's battle land is spawned on the right spawn line as the right main castle, at
		// the land's own level.
		DB_GODHOUSE_DATA landToStage = GData.PlayerParams.FindBattleLand();
		_GODHOUSE_ data3 = _GAMEDATA_<uint, _GODHOUSE_>.GetData(landToStage.uGodHouseID);
		m_pRightMainCastleUnitActionName = AddOneHeroByGameData(data3.uInCharacterTableID, landToStage.uLv, false, getHeroInitPosX(false), 0f);
		m_uSummonGodSkillID = 0u;
		DB_GODHOUSE_DATA godToStage = GData.PlayerParams.FindBattleGod();
		_GODHOUSE_ data4 = _GAMEDATA_<uint, _GODHOUSE_>.GetData(godToStage.uGodHouseID);
		_HERODATA_ data5 = _GAMEDATA_<uint, _HERODATA_>.GetData(data4.uInCharacterTableID);
		// Follows uRankUpID cRank times from the god's base hero. If the chain ends early, data5
		// becomes null and the god summon is left unset, with m_uSummonGodSkillID at 0.
		for (int i = 0; i < godToStage.cRank; i++)
		{
			data5 = _GAMEDATA_<uint, _HERODATA_>.GetData(data5.uRankUpID);
			if (data5 == null)
			{
				break;
			}
		}
		if (data5 != null)
		{
			m_uSummonGodHeroID = data5.id;
			m_uSummonGodHeroLevel = godToStage.uLv;
			// Fixed summon skill ID. Its cooldown sets up the god button here, and
			// UpdateFaithPoint checks its faith cost.
			m_uSummonGodSkillID = 346001u;
			_SKILL_ data6 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uSummonGodSkillID);
			m_battleWndInstance.SetGodSelectArea(data5.pHeroShowSprite + "l", data5.pHeroShowAtlas, "OOMDATA/ROLE/");
			m_battleWndInstance.setGodHeroObjCDTime(data6.uCoolDown);
			_SKILL_ data7 = _GAMEDATA_<uint, _SKILL_>.GetData(data5.uSpecSkill);
			if (data7 != null && data7.nEffect == SVR_DEFINE.SKILLEFFECT.PULS_FAITH_INIT_CONST)
			{
				num += (int)data7.fEffectValue;
			}
		}
		m_uUseItem1SkillID = 0u;
		m_uUseItem2SkillID = 0u;
		// An item with flag bit 1 fills slot 1, and one with bit 2 but not bit 1 fills slot 2. If
		// several items share a bit, the last one enumerated wins.
		foreach (DB_ITEM_DATA value in GData.PlayerParams.m_ItemDatas.Values)
		{
			if ((value.uFlag & 1u) != 0)
			{
				_ITEMOOM_ data8 = _GAMEDATA_<uint, _ITEMOOM_>.GetData(value.uItemID);
				if (data8 != null)
				{
					if (data8.Type == _ITEMOOM_.ItemType.BATTLE_UNLIMITED)
					{
						m_bUseItem1Unlimited = true;
					}
					m_uUseItem1SkillID = data8.uSkillID;
					m_nUseItem1Count = (int)value.uNum;
					_SKILL_ data9 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem1SkillID);
					m_battleWndInstance.setItem1Obj(data8.pIconID, "itemicon", "OOMDATA/ICON/", m_nUseItem1Count);
					m_battleWndInstance.setItem1ObjCDTime((int)data9.uCoolDown);
				}
			}
			else if ((value.uFlag & 2u) != 0)
			{
				_ITEMOOM_ data10 = _GAMEDATA_<uint, _ITEMOOM_>.GetData(value.uItemID);
				if (data10 != null)
				{
					if (data10.Type == _ITEMOOM_.ItemType.BATTLE_UNLIMITED)
					{
						m_bUseItem2Unlimited = true;
					}
					m_uUseItem2SkillID = data10.uSkillID;
					m_nUseItem2Count = (int)value.uNum;
					_SKILL_ data11 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem2SkillID);
					m_battleWndInstance.setItem2Obj(data10.pIconID, "itemicon", "OOMDATA/ICON/", m_nUseItem2Count);
					m_battleWndInstance.setItem2ObjCDTime((int)data11.uCoolDown);
				}
			}
		}
		m_HeroDataForBattleDict.Clear();
		int num2 = 0;
		// Team keys 1 to 8 map to slot indices 0 to 7. Missing keys, unknown hero records and
		// unknown table IDs leave that slot empty.
		for (num2 = 0; num2 < 8; num2++)
		{
			if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)(num2 + 1), out var value2))
			{
				DB_HERO_DATA value3 = null;
				if (GData.PlayerParams.m_HeroDatas.TryGetValue(value2, out value3))
				{
					HeroDataForBattle oneHeroDataForBattle = null;
					generateHeroDataForBattleByDbData(value3, out oneHeroDataForBattle);
					if (oneHeroDataForBattle != null)
					{
						m_HeroDataForBattleDict.Add(num2, oneHeroDataForBattle);
						m_battleWndInstance.setPlayerTeamHeroObj(num2, oneHeroDataForBattle.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle.heroGameData.cRank.ToString(), oneHeroDataForBattle.nHeroCount);
						// The shown cooldown is the slot cooldown divided by 10 in integer steps,
						// and never less than 1: 35 gives 3, and 5 gives 0, which becomes 1.
						int nColdDownTime = oneHeroDataForBattle.nHeroCDTime / 10;
						nColdDownTime = ((nColdDownTime >= 1) ? nColdDownTime : 1);
						m_battleWndInstance.setPlayerTeamHeroObjCDTime(num2, nColdDownTime);
					}
				}
			}
		}
		// Friend heroes take slots 8 and up, one per successfully built entry. Their cooldown goes
		// to the window without the division by 10 used above.
		num2 = 8;
		foreach (FriendHeroData item in GData.PlayerParams.m_friendHeroForBattle)
		{
			HeroDataForBattle oneHeroDataForBattle2 = null;
			generateHeroDataForBattleByDbData(item.HeroData, out oneHeroDataForBattle2);
			if (oneHeroDataForBattle2 == null)
			{
				continue;
			}
			m_HeroDataForBattleDict.Add(num2, oneHeroDataForBattle2);
			m_battleWndInstance.setPlayerTeamHeroObj(num2, oneHeroDataForBattle2.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle2.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle2.heroGameData.cRank.ToString(), oneHeroDataForBattle2.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num2, oneHeroDataForBattle2.nHeroCDTime);
			num2++;
		}
		m_bIsPvPBattle = bIsPVP;
		if (m_bIsPvPBattle)
		{
			m_lPvpOppLoginId = pvpOppDbData.lAid;
			_GODHOUSE_ data12 = _GAMEDATA_<uint, _GODHOUSE_>.GetData((uint)pvpOppDbData.godHouseLandID);
			// In PvP the opponent's land, at the opponent's level, becomes the left main castle.
			m_pLeftMainCastleUnitActionName = AddOneHeroByGameData(data12.uInCharacterTableID, (uint)pvpOppDbData.godHouseLandLevel, true, getHeroInitPosX(true), 0f);
			// Whole seconds since the DateTime tick epoch; every schedule time below is measured
			// from this value.
			long num3 = DateTime.Now.Ticks / 10000000;
			m_enemyDataForBattleList.Clear();
			// The opponent's hero IDs, levels and counts come as '-'-separated strings parsed by
			// TransData.StringTransID. The loop indexes all three arrays by the length of the ID
			// array.
			uint[] array = TransData.StringTransID(pvpOppDbData.pHeroIdList, 8, '-');
			uint[] array2 = TransData.StringTransID(pvpOppDbData.pHeroLevelList, 8, '-');
			uint[] array3 = TransData.StringTransID(pvpOppDbData.pHeroNumList, 8, '-');
			int num4 = array.Length;
			for (int j = 0; j < num4; j++)
			{
				_HERODATA_ data13 = _GAMEDATA_<uint, _HERODATA_>.GetData(array[j]);
				EnemyDataForBattle item2 = new EnemyDataForBattle();
				item2.uHeroID = array[j];
				item2.nLevel = (int)array2[j];
				item2.bInit = false;
				// A PvP enemy's first spawn is delayed by its hero's nCoolDown, and it repeats at
				// that same cooldown.
				item2.nInitTime = num3 + (long)data13.nCoolDown;
				item2.nCDTime = data13.nCoolDown;
				item2.nLastCDTime = num3;
				item2.nCount = (int)array3[j];
				m_enemyDataForBattleList.Add(item2);
			}
		}
		else
		{
			// Stage battles use the AI table's castle, and nEnemyLevel sets the level of the
			// castle and of every scheduled enemy.
			m_pLeftMainCastleUnitActionName = AddOneHeroByGameData((uint)data2.nEnemyCastleID, (uint)data2.nEnemyLevel, true, getHeroInitPosX(true), 0f);
			long num5 = DateTime.Now.Ticks / 10000000;
			m_enemyDataForBattleList.Clear();
			foreach (_STAGEAIDATA_.StageAIEnemyData enemyData in data2.enemyDataList)
			{
				EnemyDataForBattle item3 = new EnemyDataForBattle();
				item3.uHeroID = enemyData.uEnemyID;
				item3.nLevel = data2.nEnemyLevel;
				item3.bInit = false;
				item3.nInitTime = num5 + enemyData.nEnemyInit;
				item3.nCDTime = enemyData.nEnemyCD;
				item3.nLastCDTime = num5;
				item3.nCount = enemyData.nEnemyCount;
				m_enemyDataForBattleList.Add(item3);
			}
		}
		// Faith is set before the stage conditions and flag overrides, because the override below
		// can replace it.
		UpdateFaithPoint(num);
		CheckBattleStageCondtion();
		// If bit 0x40 of the player's flag is clear, the first hero's cooldown is lifted and the
		// god button gets a 999 cooldown. Otherwise, if bit 0x100 is clear, faith is set to 299,
		// one below the 300 at which UpdateFaithPoint opens tutorial window 30, and the god
		// cooldown is lifted.
		if ((GData.PlayerParams.m_SelfData.uFlag & 0x40u) == 0)
		{
			m_battleWndInstance.SetFirstHeroCDUp();
			m_battleWndInstance.setGodHeroObjCDTime(999f);
		}
		else if ((GData.PlayerParams.m_SelfData.uFlag & 0x100u) == 0)
		{
			UpdateFaithPoint(299);
			m_battleWndInstance.SetGodCDUp();
		}
		m_bIsBattleBegin = true;
	}

	/// <summary>
	/// Scripted setups for stage IDs 1, 2 and 3 that follow InitBattle's steps with fixed heroes
	/// and items. They expect m_battleWndInstance, m_nStageSizeX and m_uStageID to be set already,
	/// as InitBattle sets them. The branch uses the uStageID argument, while the stage and AI
	/// tables are read for m_uStageID.
	/// </summary>
	private void BattleTutorial(uint uStageID)
	{
		_OOMSTAGEDATA_ data = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(m_uStageID);
		_STAGEAIDATA_ data2 = _GAMEDATA_<uint, _STAGEAIDATA_>.GetData((uint)data.nAiNum);
		if (uStageID == 1)
		{
			m_uUseItem1SkillID = 0u;
			m_uUseItem2SkillID = 0u;
			m_uSummonGodSkillID = 0u;
			// Stage 1 builds a god-house record in place with rank 0, so no rank-up steps apply
			// and the god is summoned at level 1.
			DB_GODHOUSE_DATA dB_GODHOUSE_DATA = new DB_GODHOUSE_DATA();
			dB_GODHOUSE_DATA.login_id = 0L;
			dB_GODHOUSE_DATA.uGodHouseID = 104u;
			dB_GODHOUSE_DATA.cRank = 0;
			dB_GODHOUSE_DATA.uFlag = 2u;
			dB_GODHOUSE_DATA.uLv = 1u;
			_GODHOUSE_ data3 = _GAMEDATA_<uint, _GODHOUSE_>.GetData(dB_GODHOUSE_DATA.uGodHouseID);
			_HERODATA_ data4 = _GAMEDATA_<uint, _HERODATA_>.GetData(data3.uInCharacterTableID);
			if (data4 != null)
			{
				m_uSummonGodHeroID = data4.id;
				m_uSummonGodHeroLevel = 1u;
				m_uSummonGodSkillID = 446004u;
				_SKILL_ data5 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uSummonGodSkillID);
				m_battleWndInstance.SetGodSelectArea(data4.pHeroShowSprite + "l", data4.pHeroShowAtlas, "OOMDATA/ROLE/");
				m_battleWndInstance.setGodHeroObjCDTime(data5.uCoolDown);
			}
			m_HeroDataForBattleDict.Clear();
			int num = 0;
			// Three fixed level-1 heroes, each with uNum 10; generateHeroDataForBattleByDbData
			// still caps the count by the table amount.
			DB_HERO_DATA dB_HERO_DATA = new DB_HERO_DATA();
			dB_HERO_DATA.login_id = 0L;
			dB_HERO_DATA.uID = 11001u;
			dB_HERO_DATA.uFlag = 0u;
			dB_HERO_DATA.uLv = 1u;
			dB_HERO_DATA.uSkill = 0u;
			dB_HERO_DATA.pEquips = "0-0-0";
			dB_HERO_DATA.pRunes = "0-0-0";
			dB_HERO_DATA.uNum = 10u;
			dB_HERO_DATA.pFruit = "0-0-0";
			HeroDataForBattle oneHeroDataForBattle = null;
			generateHeroDataForBattleByDbData(dB_HERO_DATA, out oneHeroDataForBattle);
			m_HeroDataForBattleDict.Add(num, oneHeroDataForBattle);
			m_battleWndInstance.setPlayerTeamHeroObj(num, oneHeroDataForBattle.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle.heroGameData.cRank.ToString(), oneHeroDataForBattle.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num, oneHeroDataForBattle.nHeroCDTime);
			num = 1;
			dB_HERO_DATA = new DB_HERO_DATA();
			dB_HERO_DATA.login_id = 0L;
			dB_HERO_DATA.uID = 11006u;
			dB_HERO_DATA.uFlag = 0u;
			dB_HERO_DATA.uLv = 1u;
			dB_HERO_DATA.uSkill = 0u;
			dB_HERO_DATA.pEquips = "0-0-0";
			dB_HERO_DATA.pRunes = "0-0-0";
			dB_HERO_DATA.uNum = 10u;
			oneHeroDataForBattle = null;
			dB_HERO_DATA.pFruit = "0-0-0";
			generateHeroDataForBattleByDbData(dB_HERO_DATA, out oneHeroDataForBattle);
			m_HeroDataForBattleDict.Add(num, oneHeroDataForBattle);
			m_battleWndInstance.setPlayerTeamHeroObj(num, oneHeroDataForBattle.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle.heroGameData.cRank.ToString(), oneHeroDataForBattle.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num, oneHeroDataForBattle.nHeroCDTime);
			num = 2;
			dB_HERO_DATA = new DB_HERO_DATA();
			dB_HERO_DATA.login_id = 0L;
			dB_HERO_DATA.uID = 11008u;
			dB_HERO_DATA.uFlag = 0u;
			dB_HERO_DATA.uLv = 1u;
			dB_HERO_DATA.uSkill = 0u;
			dB_HERO_DATA.pEquips = "0-0-0";
			dB_HERO_DATA.pRunes = "0-0-0";
			dB_HERO_DATA.uNum = 10u;
			oneHeroDataForBattle = null;
			dB_HERO_DATA.pFruit = "0-0-0";
			generateHeroDataForBattleByDbData(dB_HERO_DATA, out oneHeroDataForBattle);
			m_HeroDataForBattleDict.Add(num, oneHeroDataForBattle);
			m_battleWndInstance.setPlayerTeamHeroObj(num, oneHeroDataForBattle.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle.heroGameData.cRank.ToString(), oneHeroDataForBattle.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num, oneHeroDataForBattle.nHeroCDTime);
			m_pLeftMainCastleUnitActionName = AddOneHeroByGameData((uint)data2.nEnemyCastleID, (uint)data2.nEnemyLevel, true, getHeroInitPosX(true), 0f);
			long num2 = DateTime.Now.Ticks / 10000000;
			m_enemyDataForBattleList.Clear();
			foreach (_STAGEAIDATA_.StageAIEnemyData enemyData in data2.enemyDataList)
			{
				EnemyDataForBattle item = new EnemyDataForBattle();
				item.uHeroID = enemyData.uEnemyID;
				item.nLevel = data2.nEnemyLevel;
				item.bInit = false;
				item.nInitTime = num2 + enemyData.nEnemyInit;
				item.nCDTime = enemyData.nEnemyCD;
				item.nLastCDTime = num2;
				item.nCount = enemyData.nEnemyCount;
				m_enemyDataForBattleList.Add(item);
			}
			// Stage 1 starts with zero faith and no item slots, because both item skill IDs were
			// set to 0 above.
			UpdateFaithPoint(0);
			CheckBattleStageCondtion();
			m_bIsBattleBegin = true;
			// Once the tutorial and talk windows and a fixed right-side unit are created, the
			// battle and all hero cooldown timers are paused, so nothing moves until PauseBattle
			// is called again.
			new OpenBattleTutorial(BattleTutorialWnd.BattleType.ONE);
			HeroTalkWndCreator.CreateHeroTalkWnd(1u, HeroTalkWnd.ReturnType.EVENT, m_battleWndInstance.gameObject, true, 0u);
			m_pFirstRightUnitActionName = AddOneHeroByGameData(936015u, 1u, false, getHeroInitPosX(false), 0f);
			m_fFirstRightUnitActionPosX = getHeroInitPosX(false);
			PauseBattle();
			m_battleWndInstance.m_HeroObjBar.PauseAllCDTiming();
		}
		else if (uStageID == 2)
		{
			m_uSummonGodSkillID = 0u;
			DB_GODHOUSE_DATA dB_GODHOUSE_DATA2 = GData.PlayerParams.FindBattleLand();
			DB_GODHOUSE_DATA dB_GODHOUSE_DATA3 = GData.PlayerParams.FindBattleGod();
			_GODHOUSE_ data6 = _GAMEDATA_<uint, _GODHOUSE_>.GetData(dB_GODHOUSE_DATA3.uGodHouseID);
			_HERODATA_ data7 = _GAMEDATA_<uint, _HERODATA_>.GetData(data6.uInCharacterTableID);
			for (int i = 0; i < dB_GODHOUSE_DATA3.cRank; i++)
			{
				data7 = _GAMEDATA_<uint, _HERODATA_>.GetData(data7.uRankUpID);
				if (data7 == null)
				{
					break;
				}
			}
			if (data7 != null)
			{
				m_uSummonGodHeroID = data7.id;
				m_uSummonGodHeroLevel = dB_GODHOUSE_DATA2.uLv;
				m_uSummonGodSkillID = 346001u;
				_SKILL_ data8 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uSummonGodSkillID);
				m_battleWndInstance.SetGodSelectArea(data7.pHeroShowSprite + "l", data7.pHeroShowAtlas, "OOMDATA/ROLE/");
				m_battleWndInstance.setGodHeroObjCDTime(data8.uCoolDown);
			}
			_ITEMOOM_ data9 = _GAMEDATA_<uint, _ITEMOOM_>.GetData(4106u);
			m_nUseItem1Count = 10;
			m_uUseItem1SkillID = data9.uSkillID;
			_SKILL_ data10 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem1SkillID);
			m_battleWndInstance.setItem1Obj(data9.pIconID, "itemicon", "OOMDATA/ICON/", 10);
			m_battleWndInstance.setItem1ObjCDTime((int)data10.uCoolDown);
			data9 = _GAMEDATA_<uint, _ITEMOOM_>.GetData(4109u);
			m_nUseItem2Count = 10;
			m_uUseItem2SkillID = data9.uSkillID;
			data10 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem2SkillID);
			m_battleWndInstance.setItem2Obj(data9.pIconID, "itemicon", "OOMDATA/ICON/", 10);
			m_battleWndInstance.setItem2ObjCDTime((int)data10.uCoolDown);
			// Same slot layout as InitBattle, except that the team cooldown is passed without the
			// division by 10.
			m_HeroDataForBattleDict.Clear();
			int num3 = 0;
			for (num3 = 0; num3 < 8; num3++)
			{
				if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)(num3 + 1), out var value))
				{
					DB_HERO_DATA value2 = null;
					if (GData.PlayerParams.m_HeroDatas.TryGetValue(value, out value2))
					{
						HeroDataForBattle oneHeroDataForBattle3 = null;
						generateHeroDataForBattleByDbData(value2, out oneHeroDataForBattle3);
						if (oneHeroDataForBattle3 != null)
						{
							m_HeroDataForBattleDict.Add(num3, oneHeroDataForBattle3);
							m_battleWndInstance.setPlayerTeamHeroObj(num3, oneHeroDataForBattle3.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle3.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle3.heroGameData.cRank.ToString(), oneHeroDataForBattle3.nHeroCount);
							m_battleWndInstance.setPlayerTeamHeroObjCDTime(num3, oneHeroDataForBattle3.nHeroCDTime);
						}
					}
				}
			}
			num3 = 8;
			foreach (FriendHeroData item in GData.PlayerParams.m_friendHeroForBattle)
			{
				HeroDataForBattle oneHeroDataForBattle4 = null;
				generateHeroDataForBattleByDbData(item.HeroData, out oneHeroDataForBattle4);
				if (oneHeroDataForBattle4 != null)
				{
					m_HeroDataForBattleDict.Add(num3, oneHeroDataForBattle4);
					m_battleWndInstance.setPlayerTeamHeroObj(num3, oneHeroDataForBattle4.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle4.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle4.heroGameData.cRank.ToString(), oneHeroDataForBattle4.nHeroCount);
					m_battleWndInstance.setPlayerTeamHeroObjCDTime(num3, oneHeroDataForBattle4.nHeroCDTime);
					num3++;
				}
			}
			m_pLeftMainCastleUnitActionName = AddOneHeroByGameData((uint)data2.nEnemyCastleID, (uint)data2.nEnemyLevel, true, getHeroInitPosX(true), 0f);
			long num4 = DateTime.Now.Ticks / 10000000;
			m_enemyDataForBattleList.Clear();
			foreach (_STAGEAIDATA_.StageAIEnemyData enemyData2 in data2.enemyDataList)
			{
				EnemyDataForBattle item2 = new EnemyDataForBattle();
				item2.uHeroID = enemyData2.uEnemyID;
				item2.nLevel = data2.nEnemyLevel;
				item2.bInit = false;
				item2.nInitTime = num4 + enemyData2.nEnemyInit;
				item2.nCDTime = enemyData2.nEnemyCD;
				item2.nLastCDTime = num4;
				item2.nCount = enemyData2.nEnemyCount;
				m_enemyDataForBattleList.Add(item2);
			}
			UpdateFaithPoint(0);
			CheckBattleStageCondtion();
			m_bIsBattleBegin = true;
			new OpenBattleTutorial(BattleTutorialWnd.BattleType.TWO);
			// Unlike stages 1 and 3, stage 2 leaves the battle running after spawning its fixed
			// first right-side unit.
			m_pFirstRightUnitActionName = AddOneHeroByGameData(936015u, 1u, false, getHeroInitPosX(false), 0f);
			m_fFirstRightUnitActionPosX = getHeroInitPosX(false);
		}
		else if (uStageID == 3)
		{
			m_uUseItem1SkillID = 0u;
			m_uUseItem2SkillID = 0u;
			m_uSummonGodSkillID = 0u;
			DB_GODHOUSE_DATA dB_GODHOUSE_DATA4 = GData.PlayerParams.FindBattleLand();
			DB_GODHOUSE_DATA dB_GODHOUSE_DATA5 = GData.PlayerParams.FindBattleGod();
			_GODHOUSE_ data12 = _GAMEDATA_<uint, _GODHOUSE_>.GetData(dB_GODHOUSE_DATA5.uGodHouseID);
			_HERODATA_ data13 = _GAMEDATA_<uint, _HERODATA_>.GetData(data12.uInCharacterTableID);
			for (int i = 0; i < dB_GODHOUSE_DATA5.cRank; i++)
			{
				data13 = _GAMEDATA_<uint, _HERODATA_>.GetData(data13.uRankUpID);
				if (data13 == null)
				{
					break;
				}
			}
			if (data13 != null)
			{
				m_uSummonGodHeroID = data13.id;
				m_uSummonGodHeroLevel = dB_GODHOUSE_DATA4.uLv;
				m_uSummonGodSkillID = 346001u;
				_SKILL_ data14 = _GAMEDATA_<uint, _SKILL_>.GetData(m_uSummonGodSkillID);
				m_battleWndInstance.SetGodSelectArea(data13.pHeroShowSprite + "l", data13.pHeroShowAtlas, "OOMDATA/ROLE/");
				m_battleWndInstance.setGodHeroObjCDTime(data14.uCoolDown);
			}
			m_HeroDataForBattleDict.Clear();
			int num5 = 0;
			DB_HERO_DATA dB_HERO_DATA2 = new DB_HERO_DATA();
			dB_HERO_DATA2.login_id = 0L;
			dB_HERO_DATA2.uID = 11001u;
			dB_HERO_DATA2.uFlag = 0u;
			dB_HERO_DATA2.uLv = 1u;
			dB_HERO_DATA2.uSkill = 0u;
			dB_HERO_DATA2.pEquips = "0-0-0";
			dB_HERO_DATA2.pRunes = "0-0-0";
			dB_HERO_DATA2.uNum = 10u;
			dB_HERO_DATA2.pFruit = "0-0-0";
			HeroDataForBattle oneHeroDataForBattle5 = null;
			generateHeroDataForBattleByDbData(dB_HERO_DATA2, out oneHeroDataForBattle5);
			m_HeroDataForBattleDict.Add(num5, oneHeroDataForBattle5);
			m_battleWndInstance.setPlayerTeamHeroObj(num5, oneHeroDataForBattle5.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle5.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle5.heroGameData.cRank.ToString(), oneHeroDataForBattle5.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num5, oneHeroDataForBattle5.nHeroCDTime);
			num5 = 1;
			dB_HERO_DATA2 = new DB_HERO_DATA();
			dB_HERO_DATA2.login_id = 0L;
			dB_HERO_DATA2.uID = 11006u;
			dB_HERO_DATA2.uFlag = 0u;
			dB_HERO_DATA2.uLv = 1u;
			dB_HERO_DATA2.uSkill = 0u;
			dB_HERO_DATA2.pEquips = "0-0-0";
			dB_HERO_DATA2.pRunes = "0-0-0";
			dB_HERO_DATA2.uNum = 10u;
			dB_HERO_DATA2.pFruit = "0-0-0";
			oneHeroDataForBattle5 = null;
			generateHeroDataForBattleByDbData(dB_HERO_DATA2, out oneHeroDataForBattle5);
			m_HeroDataForBattleDict.Add(num5, oneHeroDataForBattle5);
			m_battleWndInstance.setPlayerTeamHeroObj(num5, oneHeroDataForBattle5.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle5.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle5.heroGameData.cRank.ToString(), oneHeroDataForBattle5.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num5, oneHeroDataForBattle5.nHeroCDTime);
			num5 = 2;
			dB_HERO_DATA2 = new DB_HERO_DATA();
			dB_HERO_DATA2.login_id = 0L;
			dB_HERO_DATA2.uID = 11008u;
			dB_HERO_DATA2.uFlag = 0u;
			dB_HERO_DATA2.uLv = 1u;
			dB_HERO_DATA2.uSkill = 0u;
			dB_HERO_DATA2.pEquips = "0-0-0";
			dB_HERO_DATA2.pRunes = "0-0-0";
			dB_HERO_DATA2.uNum = 10u;
			dB_HERO_DATA2.pFruit = "0-0-0";
			oneHeroDataForBattle5 = null;
			generateHeroDataForBattleByDbData(dB_HERO_DATA2, out oneHeroDataForBattle5);
			m_HeroDataForBattleDict.Add(num5, oneHeroDataForBattle5);
			m_battleWndInstance.setPlayerTeamHeroObj(num5, oneHeroDataForBattle5.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle5.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle5.heroGameData.cRank.ToString(), oneHeroDataForBattle5.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num5, oneHeroDataForBattle5.nHeroCDTime);
			num5 = 3;
			dB_HERO_DATA2 = new DB_HERO_DATA();
			dB_HERO_DATA2.login_id = 0L;
			dB_HERO_DATA2.uID = 936018u;
			dB_HERO_DATA2.uFlag = 0u;
			dB_HERO_DATA2.uLv = 1u;
			dB_HERO_DATA2.uSkill = 0u;
			dB_HERO_DATA2.pEquips = "0-0-0";
			dB_HERO_DATA2.pRunes = "0-0-0";
			dB_HERO_DATA2.uNum = 10u;
			dB_HERO_DATA2.pFruit = "0-0-0";
			oneHeroDataForBattle5 = null;
			generateHeroDataForBattleByDbData(dB_HERO_DATA2, out oneHeroDataForBattle5);
			m_HeroDataForBattleDict.Add(num5, oneHeroDataForBattle5);
			m_battleWndInstance.setPlayerTeamHeroObj(num5, oneHeroDataForBattle5.heroGameData.pHeroShowSprite + "s", oneHeroDataForBattle5.heroGameData.pHeroShowAtlas, "OOMDATA/ROLE/", oneHeroDataForBattle5.heroGameData.cRank.ToString(), oneHeroDataForBattle5.nHeroCount);
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(num5, oneHeroDataForBattle5.nHeroCDTime);
			m_pLeftMainCastleUnitActionName = AddOneHeroByGameData((uint)data2.nEnemyCastleID, (uint)data2.nEnemyLevel, true, getHeroInitPosX(true), 0f);
			long num6 = DateTime.Now.Ticks / 10000000;
			m_enemyDataForBattleList.Clear();
			foreach (_STAGEAIDATA_.StageAIEnemyData enemyData3 in data2.enemyDataList)
			{
				EnemyDataForBattle item3 = new EnemyDataForBattle();
				item3.uHeroID = enemyData3.uEnemyID;
				item3.nLevel = data2.nEnemyLevel;
				item3.bInit = false;
				item3.nInitTime = num6 + enemyData3.nEnemyInit;
				item3.nCDTime = enemyData3.nEnemyCD;
				item3.nLastCDTime = num6;
				item3.nCount = enemyData3.nEnemyCount;
				m_enemyDataForBattleList.Add(item3);
			}
			UpdateFaithPoint(0);
			CheckBattleStageCondtion();
			m_bIsBattleBegin = true;
			new OpenBattleTutorial(BattleTutorialWnd.BattleType.THREE);
			m_pFirstRightUnitActionName = AddOneHeroByGameData(936015u, 1u, false, getHeroInitPosX(false), 0f);
			m_fFirstRightUnitActionPosX = getHeroInitPosX(false);
			PauseBattle();
			m_battleWndInstance.m_HeroObjBar.PauseAllCDTiming();
		}
	}

	/// <summary>
	/// One simulation step. It checks the time limit, spawns due enemies, runs auto-battle, updates
	/// every left unit and then every right unit, and finally flushes the queued summons. Reaching
	/// a main castle's death or the time limit ends the battle and returns at once, so the later
	/// stages of that frame are skipped.
	/// </summary>
	private void BattleCalc()
	{
		if (!m_bIsBattleBegin)
		{
			return;
		}
		// Recorded before the pause check, so a battle that begins paused still counts from its
		// first frame; the pause is then taken off through m_fTotalPauseTime.
		if (m_fBattleStartTime == 0f)
		{
			m_fBattleStartTime = Time.time;
		}
		if (m_bIsBattlePause)
		{
			return;
		}
		if (m_fBattleMinLimitBeginTime != 0f && m_fBattleMinLimitEndTime != 0f)
		{
			// Remaining seconds of the stage limit. Pauses extend m_fBattleMinLimitEndTime, so
			// time spent paused does not use it up.
			float num = m_fBattleMinLimitEndTime - Time.time;
			if (num > 0f)
			{
				if (num != m_fBattleMinLimitLastShowTime)
				{
					m_fBattleMinLimitLastShowTime = num;
					m_battleWndInstance.UpdateMinLimitTimeLabel(m_fBattleMinLimitLastShowTime);
				}
			}
			else
			{
				// Running out the limit is recorded with param 1, the same as destroying the left
				// main castle, and the battle ends.
				m_fBattleMinLimitBeginTime = 0f;
				m_fBattleMinLimitEndTime = 0f;
				UpdateBattleRecord(BattleRecordType.BattleWinOrLose, 1);
				EndBattle();
				return;
			}
		}
		// Schedule trace: with nInitTime = start + 5, nCDTime = 10 and nCount = 3, units spawn on
		// the first frames after seconds 5, 15 and 25. Each spawn resets nLastCDTime to the
		// current second and lowers nCount.
		long num2 = DateTime.Now.Ticks / 10000000;
		foreach (EnemyDataForBattle enemyDataForBattle in m_enemyDataForBattleList)
		{
			if (enemyDataForBattle.nCount <= 0)
			{
				continue;
			}
			if (!enemyDataForBattle.bInit)
			{
				if (num2 > enemyDataForBattle.nInitTime)
				{
					enemyDataForBattle.nLastCDTime = num2;
					enemyDataForBattle.bInit = true;
					enemyDataForBattle.nCount--;
					AddOneHeroByGameData(enemyDataForBattle.uHeroID, (uint)enemyDataForBattle.nLevel, true, getHeroInitPosX(true), 0f);
				}
			}
			else if (num2 > enemyDataForBattle.nLastCDTime + enemyDataForBattle.nCDTime)
			{
				enemyDataForBattle.nLastCDTime = num2;
				enemyDataForBattle.nCount--;
				AddOneHeroByGameData(enemyDataForBattle.uHeroID, (uint)enemyDataForBattle.nLevel, true, getHeroInitPosX(true), 0f);
			}
		}
		// Auto-battle spawns each slot that is off cooldown and still has units, and hides that
		// slot's target marker.
		if (m_bIsPlayerAutoBattle)
		{
			foreach (KeyValuePair<int, HeroDataForBattle> item in m_HeroDataForBattleDict)
			{
				int key = item.Key;
				HeroDataForBattle value = item.Value;
				if (!m_battleWndInstance.getIsPlayerTeamHeroObjInCD(key) && value.nHeroCount > 0)
				{
					AddOneHeroByPlayerTeamIndex(key);
					m_battleWndInstance.m_HeroObjBar.ShowTarget(bShow: false, key);
				}
			}
		}
		// Left units, the enemy side: they update the left castle HP bar, skip the dead, and then
		// choose between cast, attack and walking right.
		foreach (UnitAction item2 in m_LeftUnitAction)
		{
			if (item2.name == m_pLeftMainCastleUnitActionName)
			{
				// HP fraction for the bar, clamped at 0 because HP can go negative after overkill.
				float num3 = (float)item2.m_nHp / (float)item2.m_nMaxHp;
				if (num3 < 0f)
				{
					num3 = 0f;
				}
				m_battleWndInstance.SetLeftCastleHp(num3);
			}
			// Dead units stay in the list and are skipped. When the left main castle is dead, the
			// battle is won and the method returns before anything else runs this frame.
			if (item2.m_nHp <= 0)
			{
				if (item2.name == m_pLeftMainCastleUnitActionName)
				{
					UpdateBattleRecord(BattleRecordType.BattleWinOrLose, 1);
					EndBattle();
					return;
				}
				continue;
			}
			item2.UpdateBuff();
			// Once any left CASTLE unit falls below half HP, every enemy entry becomes due at once.
			// nInitTime is reset to now, and nLastCDTime is moved back one cooldown so the next
			// pass spawns each group. This happens only once per battle.
			if (item2.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE && !m_bCreateAllLeftUnit && (float)item2.m_nHp / (float)item2.m_nMaxHp < 0.5f)
			{
				foreach (EnemyDataForBattle enemyDataForBattle2 in m_enemyDataForBattleList)
				{
					enemyDataForBattle2.nInitTime = DateTime.Now.Ticks / 10000000;
					enemyDataForBattle2.nLastCDTime -= enemyDataForBattle2.nCDTime;
				}
				m_bCreateAllLeftUnit = true;
			}
			// Units in state 6, 3 or 4 take no action this frame; their buffs were already updated
			// above.
			if (item2.m_cState == 6 || item2.m_cState == 3 || item2.m_cState == 4)
			{
				continue;
			}
			// flag means "still free to walk", and flag2 means "cast this frame", which blocks the
			// attack check.
			bool flag = true;
			bool flag2 = false;
			UnitAction target;
			// A cast is tried only when the unit has a cast skill, its chance timer allows a roll,
			// the skill is off cooldown and a target is in reach. The chance timer is reset before
			// the roll, so a failed roll also waits out that timer.
			if (item2.m_uCastSkill > 0 && item2.IsSkillProbCanDecide() && item2.isSkillCanCast() && (bool)(target = getTargetInDistance(item2, item2.m_CastSkillGameData, item2.isLeft, 0)))
			{
				item2.ResetSkillProbDecideCDTime();
				// A roll from GetRandomInt(0, 10000) is compared with uProb plus the unit's bonus;
				// with uProb 2500, rolls up to 2500 succeed.
				if ((float)TELRELIN.Utility.GetRandomInt(0, 10000) <= (float)item2.m_CastSkillGameData.uProb + item2.m_fSkillProb_Add)
				{
					flag = false;
					flag2 = true;
					item2.resetSkillCDTime();
					unitCastSkill(item2, target);
				}
			}
			// A target within attack reach stops the walk. If the attack is still cooling down the
			// unit stands still instead of moving.
			if (item2.m_uAtkSkill > 0 && !flag2 && (bool)(target = getTargetInDistance(item2, item2.m_AttackSkillGameData, item2.isLeft, 0)))
			{
				flag = false;
				if (item2.isAttackCanCast())
				{
					item2.resetAttackCDTime();
					unitAttackSkill(item2, target);
				}
				else
				{
					item2.MoveStop();
				}
			}
			if (flag)
			{
				// Left units walk toward the screen X of the far end of the stage, m_nStageSizeX.
				item2.MoveAction(m_battleWndInstance.getScreenPosXFromStagePosX(m_nStageSizeX));
			}
		}
		// Right units, the player's, mirror the left loop. The right main castle dying records a
		// loss, param 0, and ends the battle.
		foreach (UnitAction item3 in m_RightUnitAction)
		{
			if (item3.name == m_pRightMainCastleUnitActionName)
			{
				float num4 = (float)item3.m_nHp / (float)item3.m_nMaxHp;
				if (num4 < 0f)
				{
					num4 = 0f;
				}
				m_battleWndInstance.SetRightCastleHp(num4);
			}
			if (item3.m_nHp <= 0)
			{
				if (item3.name == m_pRightMainCastleUnitActionName)
				{
					UpdateBattleRecord(BattleRecordType.BattleWinOrLose, 0);
					EndBattle();
					return;
				}
				if (item3.name == m_pFirstRightUnitActionName)
				{
					m_bFollowFirstRightUnitAction = false;
				}
				continue;
			}
			item3.UpdateBuff();
			if (item3.m_cState == 6 || item3.m_cState == 3 || item3.m_cState == 4)
			{
				continue;
			}
			// Keeps m_fFirstRightUnitActionPosX on the tracked unit's current X while it lives and
			// can act.
			if (item3.name == m_pFirstRightUnitActionName)
			{
				m_fFirstRightUnitActionPosX = item3.transform.localPosition.x;
			}
			bool flag3 = true;
			bool flag4 = false;
			UnitAction target2;
			if (item3.m_uCastSkill > 0 && item3.IsSkillProbCanDecide() && item3.isSkillCanCast() && (bool)(target2 = getTargetInDistance(item3, item3.m_CastSkillGameData, item3.isLeft, 0)))
			{
				item3.ResetSkillProbDecideCDTime();
				if ((float)TELRELIN.Utility.GetRandomInt(0, 10000) <= (float)item3.m_CastSkillGameData.uProb + item3.m_fSkillProb_Add)
				{
					flag3 = false;
					flag4 = true;
					item3.resetSkillCDTime();
					unitCastSkill(item3, target2);
				}
			}
			if (item3.m_uAtkSkill > 0 && !flag4 && (bool)(target2 = getTargetInDistance(item3, item3.m_AttackSkillGameData, item3.isLeft, 0)))
			{
				flag3 = false;
				if (item3.isAttackCanCast())
				{
					item3.resetAttackCDTime();
					unitAttackSkill(item3, target2);
				}
				else
				{
					item3.MoveStop();
				}
			}
			if (flag3)
			{
				// Right units walk toward the screen X of stage position 0.
				item3.MoveAction(m_battleWndInstance.getScreenPosXFromStagePosX(0f));
			}
		}
		// Creates the units queued by CREATE_MONSTER self-effects during the loops above, then
		// empties the queue.
		foreach (WaitCreateHeroRecord item4 in m_WaitCreateHero)
		{
			AddOneHeroByGameData(item4.m_uHeroID, item4.m_uLv, item4.m_bLeft, item4.m_fPos, item4.m_fLifeTime);
		}
		m_WaitCreateHero.Clear();
	}

	/// <summary>
	/// Builds spawn data from the hero table and HeroStatus at a given level, without player
	/// bonuses. The result allows one unit, has no cooldown, and takes its special skill from the
	/// table. The output is null when the hero ID is not in the table.
	/// </summary>
	public void generateHeroDataForBattleByGameDataAndLevel(uint uHeroID, uint uLevel, out HeroDataForBattle oneHeroDataForBattle)
	{
		oneHeroDataForBattle = null;
		_HERODATA_ data = _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID);
		if (data == null)
		{
			return;
		}
		HeroStatus heroStatus = new HeroStatus();
		heroStatus.initByIdAndLevel(uHeroID, uLevel);
		oneHeroDataForBattle = new HeroDataForBattle();
		oneHeroDataForBattle.heroGameData = data;
		oneHeroDataForBattle.nHeroCount = 1;
		oneHeroDataForBattle.nHeroCDTime = 0;
		oneHeroDataForBattle.nAtk_Base = (int)heroStatus.m_uAtk_Base;
		oneHeroDataForBattle.nAtk = (int)heroStatus.m_uAtk_Base;
		oneHeroDataForBattle.nDef_Base = (int)heroStatus.m_uDef_Base;
		oneHeroDataForBattle.nDef = (int)heroStatus.m_uDef_Base;
		oneHeroDataForBattle.nHp_Base = (int)heroStatus.m_uHp_Base;
		oneHeroDataForBattle.nHp = (int)heroStatus.m_uHp_Base;
		oneHeroDataForBattle.fAtkSpeed_Base = heroStatus.m_fAtkSpeed_Base;
		oneHeroDataForBattle.fAtkSpeed = heroStatus.m_fAtkSpeed_Base;
		oneHeroDataForBattle.nMoveSpeed_Base = (int)heroStatus.m_uMoveSpeed_Base;
		oneHeroDataForBattle.nMoveSpeed = (int)heroStatus.m_uMoveSpeed_Base;
		oneHeroDataForBattle.nFaithPoint_Base = (int)data.uFaithPoint;
		oneHeroDataForBattle.nFaithPoint = (int)data.uFaithPoint;
		oneHeroDataForBattle.nTenacity_Base = (int)data.uTenacity;
		oneHeroDataForBattle.nTenacity = (int)data.uTenacity;
		oneHeroDataForBattle.m_uLv = uLevel;
		oneHeroDataForBattle.uAtkSkill = data.uAtkSkill;
		oneHeroDataForBattle.uCastSkill = data.uCastSkill;
		oneHeroDataForBattle.uSpecSkill = data.uSpecSkill;
	}

	/// <summary>
	/// Builds a player slot from a stored hero. HeroStatus combines the hero with the battle team,
	/// items, cleared stages and runes, and the effective stats are base plus the computed bonus.
	/// The output is null for a null record or an unknown hero ID.
	/// </summary>
	public void generateHeroDataForBattleByDbData(DB_HERO_DATA dbHeroData, out HeroDataForBattle oneHeroDataForBattle)
	{
		oneHeroDataForBattle = null;
		if (dbHeroData == null)
		{
			return;
		}
		_HERODATA_ data = _GAMEDATA_<uint, _HERODATA_>.GetData(dbHeroData.uID);
		if (data == null)
		{
			return;
		}
		GData.PlayerParams.GetBattleTeamDbHeroData(out var TeamHeroData);
		HeroStatus heroStatus = new HeroStatus();
		heroStatus.initByDbData(dbHeroData, TeamHeroData, GData.PlayerParams.m_ItemDatas, GData.PlayerParams.m_StageDatas, GData.PlayerParams.m_RuneDatas);
		oneHeroDataForBattle = new HeroDataForBattle();
		oneHeroDataForBattle.heroGameData = data;
		// Count cap example: uAmount 5 with m_nBattleNumAdd 2 gives a cap of 7, so a hero with
		// uNum 10 gets 7 units and one with uNum 4 gets 4.
		int num = (int)data.uAmount + heroStatus.m_nBattleNumAdd;
		oneHeroDataForBattle.nHeroCount = (((long)dbHeroData.uNum > num) ? num : ((int)dbHeroData.uNum));
		oneHeroDataForBattle.nHeroCDTime = heroStatus.m_nColdDownTime_Base + heroStatus.m_nColdDownTime_Add;
		oneHeroDataForBattle.nAtk_Base = (int)heroStatus.m_uAtk_Base;
		oneHeroDataForBattle.nAtk = (int)(heroStatus.m_uAtk_Add + heroStatus.m_uAtk_Base);
		oneHeroDataForBattle.nDef_Base = (int)heroStatus.m_uDef_Base;
		oneHeroDataForBattle.nDef = (int)(heroStatus.m_uDef_Add + heroStatus.m_uDef_Base);
		oneHeroDataForBattle.fAtkSpeed_Base = heroStatus.m_fAtkSpeed_Base;
		oneHeroDataForBattle.fAtkSpeed = heroStatus.m_fAtkSpeed_Add + heroStatus.m_fAtkSpeed_Base;
		oneHeroDataForBattle.nMoveSpeed_Base = (int)heroStatus.m_uMoveSpeed_Base;
		oneHeroDataForBattle.nMoveSpeed = (int)(heroStatus.m_uMoveSpeed_Add + heroStatus.m_uMoveSpeed_Base);
		oneHeroDataForBattle.nHp_Base = (int)heroStatus.m_uHp_Base;
		oneHeroDataForBattle.nHp = (int)(heroStatus.m_uHp_Add + heroStatus.m_uHp_Base);
		oneHeroDataForBattle.nFaithPoint_Base = (int)data.uFaithPoint;
		oneHeroDataForBattle.nFaithPoint = heroStatus.m_nFaithPoint_Add + (int)data.uFaithPoint;
		oneHeroDataForBattle.nTenacity_Base = (int)data.uTenacity;
		oneHeroDataForBattle.nTenacity = heroStatus.m_nTenacity_Add + (int)data.uTenacity;
		oneHeroDataForBattle.m_nTenacityDamage_Add = heroStatus.m_nTenacityDamage_Add;
		oneHeroDataForBattle.m_fSkillProb_Add = heroStatus.m_fSkillProb_Add;
		oneHeroDataForBattle.m_nGodPowerSkillPower_Add = heroStatus.m_nGodPowerSkillPower_Add;
		oneHeroDataForBattle.m_uSkillPower_Add = heroStatus.m_uSkillPower_Add;
		oneHeroDataForBattle.m_fToBow = heroStatus.m_fToBow;
		oneHeroDataForBattle.m_fToSword = heroStatus.m_fToSword;
		oneHeroDataForBattle.m_fToAxe = heroStatus.m_fToAxe;
		oneHeroDataForBattle.m_fToHuman = heroStatus.m_fToHuman;
		oneHeroDataForBattle.m_fToHero = heroStatus.m_fToHero;
		oneHeroDataForBattle.m_fToMonster = heroStatus.m_fToMonster;
		oneHeroDataForBattle.m_uLv = heroStatus.m_uLv;
		oneHeroDataForBattle.m_nAddFaithPointWhenInstantiate = heroStatus.m_nAddFaithPointWhenInstantiate;
		oneHeroDataForBattle.uAtkSkill = data.uAtkSkill;
		oneHeroDataForBattle.uCastSkill = data.uCastSkill;
		// The special skill comes from the stored hero's uSkill, not from the table as in the
		// level-based builder.
		oneHeroDataForBattle.uSpecSkill = dbHeroData.uSkill;
	}

	/// <summary>
	/// Maps the hero picture atlas name to a depth. Each known name gets a base 4 lower than the
	/// one before, from -10 for human01 to -106 for battleitems01, and any other name gets -110.
	/// GetRandomInt(0, 3) is then subtracted as a small random offset. The comparison is exact and
	/// case-sensitive.
	/// </summary>
	private int getPosZForAddOneHero(string AtlasName)
	{
		if (AtlasName.Equals("human01"))
		{
			return -10 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("human02"))
		{
			return -14 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("human03"))
		{
			return -18 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster01"))
		{
			return -22 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster02"))
		{
			return -26 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster03"))
		{
			return -30 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster04"))
		{
			return -34 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster05"))
		{
			return -38 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster06"))
		{
			return -42 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("monster07"))
		{
			return -46 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("hero01"))
		{
			return -50 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("hero02"))
		{
			return -54 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("hero03"))
		{
			return -58 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("heromore01"))
		{
			return -62 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("heromore02"))
		{
			return -66 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("heromore03"))
		{
			return -70 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("herobetter01"))
		{
			return -74 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("herobetter02"))
		{
			return -78 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("herobetter03"))
		{
			return -82 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("herobetter04"))
		{
			return -86 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("god01"))
		{
			return -90 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("god02"))
		{
			return -94 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("land01"))
		{
			return -98 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("land02"))
		{
			return -102 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		if (AtlasName.Equals("battleitems01"))
		{
			return -106 - TELRELIN.Utility.GetRandomInt(0, 3);
		}
		return -110 - TELRELIN.Utility.GetRandomInt(0, 3);
	}

	/// <summary>
	/// Spawns one unit from a player slot on the right spawn line and spends one from the slot's
	/// count. The slot key must exist in m_HeroDataForBattleDict. This method checks neither count
	/// nor cooldown; BattleCalc's auto-battle checks both before calling it.
	/// </summary>
	public void AddOneHeroByPlayerTeamIndex(int nHeroIndexInTeam)
	{
		string text = "hero_unit_action" + getUnitSerialInBattle();
		GameObject obj = new GameObject(text);
		obj.transform.parent = m_battleWndInstance.m_BattleStage.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		obj.AddComponent<TweenPosition>();
		UnitAction unitAction = obj.AddComponent<UnitAction>();
		HeroDataForBattle heroDataForBattle = m_HeroDataForBattleDict[nHeroIndexInTeam];
		// The third UnitInit argument is the screen distance between the right and left spawn
		// lines.
		unitAction.UnitInit(heroDataForBattle, bIsLeft: false, getHeroInitPosX(false) - getHeroInitPosX(true));
		// Adding the unit awards its m_nAddFaithPointWhenInstantiate to the shared pool.
		UpdateFaithPoint(m_nTotalFaithPoint + unitAction.m_nAddFaithPointWhenInstantiate);
		int num = TELRELIN.Utility.GetRandomInt(0, 40);
		int num2 = num - 20;
		// The local depth and the static BattleWnd.HERO_CASTLE_OUT_Z come from two separate calls,
		// so each gets its own random offset.
		int num3 = getPosZForAddOneHero(heroDataForBattle.heroGameData.pHeroPicAtlas);
		BattleWnd.HERO_CASTLE_OUT_Z = getPosZForAddOneHero(heroDataForBattle.heroGameData.pHeroPicAtlas);
		float screenPosXFromStagePosX = m_battleWndInstance.getScreenPosXFromStagePosX((float)m_nStageSizeX - 100f);
		// Non-castle units get a random Y offset of -20 to +19 so they do not stack; castle units
		// keep Y at -200 and use the atlas depth.
		float posY = (float)((heroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? (-200 + num2) : (-200));
		float posZ = ((heroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-2 + num3)) : BattleWnd.HERO_CASTLE_OUT_Z);
		unitAction.MoveToPos(screenPosXFromStagePosX, posY, posZ);
		m_RightUnitAction.Add(unitAction);
		heroDataForBattle.nHeroCount--;
		// When no slot has units left, the last enemy schedule entry's remaining count is set to
		// 99.
		if (CheckPlayerHeroNum())
		{
			int count = m_enemyDataForBattleList.Count;
			m_enemyDataForBattleList[count - 1].nCount = 99;
		}
		m_battleWndInstance.setPlayerTeamHeroObjCount(nHeroIndexInTeam, heroDataForBattle.nHeroCount);
		// The slot cooldown restarts only when units remain; an emptied slot just shows its count
		// of 0.
		if (heroDataForBattle.nHeroCount > 0)
		{
			m_battleWndInstance.setPlayerTeamHeroObjCDTime(nHeroIndexInTeam, heroDataForBattle.nHeroCDTime);
		}
		// The first player unit spawned becomes the tracked first right unit unless a tutorial
		// setup already named one.
		if (m_pFirstRightUnitActionName == string.Empty)
		{
			m_pFirstRightUnitActionName = text;
			m_fFirstRightUnitActionPosX = unitAction.transform.localPosition.x;
		}
	}

	/// <summary>
	/// True when every slot's count is zero or less, and also when there are no slots.
	/// </summary>
	private bool CheckPlayerHeroNum()
	{
		bool result = true;
		foreach (HeroDataForBattle value in m_HeroDataForBattleDict.Values)
		{
			if (value.nHeroCount > 0)
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Spawns a unit from the hero table at a level. fPosX is a screen X, as given by
	/// getHeroInitPosX or a tapped position. The generated name is returned so callers can keep it
	/// as the identity of a castle, god or tracked unit. A positive fLifeTime makes the unit expire
	/// through OnUnitActionLifeTimeUpCallback.
	/// </summary>
	public string AddOneHeroByGameData(uint nHeroID, uint uLevel, bool bIsLeft, float fPosX, float fLifeTime)
	{
		generateHeroDataForBattleByGameDataAndLevel(nHeroID, uLevel, out var oneHeroDataForBattle);
		string text = "hero_unit_action" + getUnitSerialInBattle();
		GameObject obj = new GameObject(text);
		obj.transform.parent = m_battleWndInstance.m_BattleStage.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		obj.AddComponent<TweenPosition>();
		UnitAction unitAction = obj.AddComponent<UnitAction>();
		unitAction.UnitInit(oneHeroDataForBattle, bIsLeft, getHeroInitPosX(false) - getHeroInitPosX(true));
		if (fLifeTime > 0f)
		{
			unitAction.SetLifeTime(fLifeTime, OnUnitActionLifeTimeUpCallback);
		}
		int num = TELRELIN.Utility.GetRandomInt(0, 40);
		int num2 = num - 20;
		int num3 = getPosZForAddOneHero(oneHeroDataForBattle.heroGameData.pHeroPicAtlas);
		BattleWnd.HERO_CASTLE_OUT_Z = getPosZForAddOneHero(oneHeroDataForBattle.heroGameData.pHeroPicAtlas);
		if (!bIsLeft)
		{
			float screenPosXFromStagePosX = fPosX;
			float posY = (float)((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? (-200 + num2) : (-200));
			float posZ = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-2 + num3)) : BattleWnd.HERO_CASTLE_OUT_Z);
			// The inner m_UnitPoint is offset by (fPosX - right spawn X) * fProportion + 280, so a
			// unit placed exactly on the right spawn line gets 280.
			unitAction.m_UnitPoint.transform.localPosition = new Vector3((fPosX - getHeroInitPosX(false)) * unitAction.fProportion + 280f, 0f, 0f);
			unitAction.MoveToPos(screenPosXFromStagePosX, posY, posZ);
			m_RightUnitAction.Add(unitAction);
		}
		else
		{
			// Left units are mirrored with a negative X scale, and their inner point uses -280
			// measured from the left spawn line, keeping its Y and Z.
			obj.transform.localScale = new Vector3(-1f, 1f, 1f);
			float screenPosXFromStagePosX2 = fPosX;
			float posY2 = (float)((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? (-200 + num2) : (-200));
			float posZ2 = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-2 + num3)) : BattleWnd.HERO_CASTLE_OUT_Z);
			unitAction.m_UnitPoint.transform.localPosition = new Vector3((fPosX - getHeroInitPosX(true)) * unitAction.fProportion + -280f, unitAction.m_UnitPoint.transform.localPosition.y, unitAction.m_UnitPoint.transform.localPosition.z);
			unitAction.MoveToPos(screenPosXFromStagePosX2, posY2, posZ2);
			m_LeftUnitAction.Add(unitAction);
		}
		// Castles play the par0009 effect when they appear.
		if (unitAction.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE)
		{
			SkillPicObj skill = new SkillPicObj("par0009", 0, 0, "0,0,-5", 0f, 0f, string.Empty);
			StartCoroutine(m_battleWndInstance.SkillEffect(unitAction.gameObject, skill, unitAction.transform.position, null, unitAction.isLeft));
		}
		return text;
	}

	/// <summary>
	/// Same as AddOneHeroByGameData but takes prepared spawn data and awards no faith. Non-castle
	/// depth here is -2 + (roll - 40) rather than the atlas depth, and castles reuse whatever
	/// BattleWnd.HERO_CASTLE_OUT_Z was last set to.
	/// </summary>
	public string AddOneHeroByHeroDataForBattle(HeroDataForBattle oneHeroDataForBattle, bool bIsLeft, float fPosX, float fLifeTime)
	{
		string text = "hero_unit_action" + getUnitSerialInBattle();
		GameObject obj = new GameObject(text);
		obj.transform.parent = m_battleWndInstance.m_BattleStage.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		obj.AddComponent<TweenPosition>();
		UnitAction unitAction = obj.AddComponent<UnitAction>();
		unitAction.UnitInit(oneHeroDataForBattle, bIsLeft, getHeroInitPosX(false) - getHeroInitPosX(true));
		if (fLifeTime > 0f)
		{
			unitAction.SetLifeTime(fLifeTime, OnUnitActionLifeTimeUpCallback);
		}
		int num = TELRELIN.Utility.GetRandomInt(0, 40);
		int num2 = num - 20;
		int num3 = num - 40;
		if (!bIsLeft)
		{
			float screenPosXFromStagePosX = fPosX;
			float posY = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-200 + num2)) : ((float)(-200)));
			float posZ = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-2 + num3)) : BattleWnd.HERO_CASTLE_OUT_Z);
			unitAction.m_UnitPoint.transform.localPosition = new Vector3((fPosX - getHeroInitPosX(false)) * unitAction.fProportion + 280f, 0f, 0f);
			unitAction.MoveToPos(screenPosXFromStagePosX, posY, posZ);
			m_RightUnitAction.Add(unitAction);
		}
		else
		{
			obj.transform.localScale = new Vector3(-1f, 1f, 1f);
			float screenPosXFromStagePosX2 = fPosX;
			float posY2 = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-200 + num2)) : ((float)(-200)));
			float posZ2 = ((oneHeroDataForBattle.heroGameData.cCamp != _HERODATA_.Race.CASTLE) ? ((float)(-2 + num3)) : BattleWnd.HERO_CASTLE_OUT_Z);
			unitAction.m_UnitPoint.transform.localPosition = new Vector3((fPosX - getHeroInitPosX(true)) * unitAction.fProportion + -280f, unitAction.m_UnitPoint.transform.localPosition.y, unitAction.m_UnitPoint.transform.localPosition.z);
			unitAction.MoveToPos(screenPosXFromStagePosX2, posY2, posZ2);
			m_LeftUnitAction.Add(unitAction);
		}
		if (unitAction.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE)
		{
			SkillPicObj skill = new SkillPicObj("par0009", 0, 0, "0,0,-5", 0f, 0f, string.Empty);
			StartCoroutine(m_battleWndInstance.SkillEffect(unitAction.gameObject, skill, unitAction.transform.position, null, unitAction.isLeft));
		}
		return text;
	}

	/// <summary>
	/// Spawn line screen X: stage X 100 for the left side and width minus 100 for the right; with
	/// width 2000 these are stage 100 and 1900, converted by BattleWnd.
	/// </summary>
	public float getHeroInitPosX(bool bIsLeft)
	{
		return (!bIsLeft) ? m_battleWndInstance.getScreenPosXFromStagePosX((float)m_nStageSizeX - 100f) : m_battleWndInstance.getScreenPosXFromStagePosX(100f);
	}

	/// <summary>
	/// Skill range types that aim at the caster's own side; getTargetInDistance flips its side flag
	/// for them.
	/// </summary>
	public bool SkillTargetIsFriend(_SKILL_ Skill)
	{
		if (Skill.cAtkType == _SKILL_.RangeType.FRONT_WORLD_ALL_GROUP)
		{
			return true;
		}
		if (Skill.cAtkType == _SKILL_.RangeType.BACK_DIST_ALL_GROUP)
		{
			return true;
		}
		if (Skill.cAtkType == _SKILL_.RangeType.NEAR_DIST_ALL_GROUP)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds the nearest living unit within reach in front of the caster. Reach is uAtkDist plus
	/// half the caster's width. The gap is measured to the target's near edge, and the smallest gap
	/// under the stage width wins. Example: a right caster at 800 with uAtkDist 150 and width 60
	/// reaches 180, so a left unit at 650 with width 40 (edge 670, at least 620) is taken at gap
	/// 130. Returns null when nothing qualifies.
	/// </summary>
	public UnitAction getTargetInDistance(UnitAction srcUa, _SKILL_ Skill, bool bIsLeft, byte ActType)
	{
		float num = m_nStageSizeX;
		UnitAction result = null;
		float posX = srcUa.transform.localPosition.x;
		int num2 = (int)((float)(int)Skill.uAtkDist + srcUa.m_fSizeXRange / 2f);
		// Self-targeted ranges skip the search and return the caster.
		if (Skill.cAtkType == _SKILL_.RangeType.SELF)
		{
			return srcUa;
		}
		if (Skill.cAtkType == _SKILL_.RangeType.TARGET_SELF)
		{
			return srcUa;
		}
		if (SkillTargetIsFriend(Skill))
		{
			bIsLeft = !bIsLeft;
		}
		// After the friend flip, a true flag searches the right list and a false flag searches the
		// left.
		List<UnitAction> list = (bIsLeft ? m_RightUnitAction : m_LeftUnitAction);
		foreach (UnitAction item in list)
		{
			if (item.m_nHp <= 0)
			{
				continue;
			}
			float num3 = item.transform.localPosition.x;
			float num4 = num3 - item.m_fSizeXRange / 2f;
			float num5 = num3 + item.m_fSizeXRange / 2f;
			// Searching the left list, only units at or left of the caster count; searching the
			// right list, only units at or right of it.
			if (!bIsLeft)
			{
				if (!(num3 <= posX))
				{
					continue;
				}
				float num6 = posX - num5;
				if (num5 >= posX - (float)num2 && num6 < num)
				{
					num = num6;
					result = item;
				}
			}
			else if (num3 >= posX)
			{
				float num7 = num4 - posX;
				if (num4 <= posX + (float)num2 && num7 < num)
				{
					num = num7;
					result = item;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Collects the units a skill hits. The chosen target always comes first, then up to uAtkNum
	/// more living units from the target's side, picked by the range type. SINGLE, SELF and
	/// NEAR_DIST_ALL_GROUP stop after the target.
	/// </summary>
	public void getAllTargetInArea(UnitAction srcUa, UnitAction tarUa, _SKILL_ Skill, out List<UnitAction> unitList)
	{
		unitList = new List<UnitAction>();
		int num = (int)Skill.uAtkNum;
		unitList.Add(tarUa);
		if (Skill.cAtkType == _SKILL_.RangeType.SINGLE || Skill.cAtkType == _SKILL_.RangeType.SELF || Skill.cAtkType == _SKILL_.RangeType.NEAR_DIST_ALL_GROUP)
		{
			return;
		}
		// For a right-side caster, a unit qualifies when its X is at most the caster's X and at
		// most uatkRange plus half its width less than the target's X. The left-side case mirrors
		// this.
		if (Skill.cAtkType == _SKILL_.RangeType.BACKFORTH_MINE)
		{
			List<UnitAction> list = ((!tarUa.isLeft) ? m_RightUnitAction : m_LeftUnitAction);
			{
				foreach (UnitAction item in list)
				{
					if (tarUa == item)
					{
						continue;
					}
					if (item.m_nHp <= 0)
					{
						continue;
					}
					if (num <= 0)
					{
						break;
					}
					float posX = item.transform.localPosition.x;
					float num2 = (float)(int)Skill.uatkRange + item.m_fSizeXRange / 2f;
					if (!srcUa.isLeft)
					{
						if (!(posX <= srcUa.transform.localPosition.x) || !(tarUa.transform.localPosition.x - posX <= num2))
						{
							continue;
						}
					}
					else if (!(posX >= srcUa.transform.localPosition.x) || !(posX - tarUa.transform.localPosition.x <= num2))
					{
						continue;
					}
					unitList.Add(item);
					num--;
				}
				return;
			}
		}
		// Takes living units whose centre lies within uatkRange plus half their width of the
		// target's centre, on either side of it.
		if (Skill.cAtkType == _SKILL_.RangeType.BACKFORTH_YOU || Skill.cAtkType == _SKILL_.RangeType.BACK_DIST_ALL_GROUP || Skill.cAtkType == _SKILL_.RangeType.TARGET_SELF)
		{
			List<UnitAction> list2 = ((!tarUa.isLeft) ? m_RightUnitAction : m_LeftUnitAction);
			{
				foreach (UnitAction item2 in list2)
				{
					if (item2.m_nHp <= 0)
					{
						continue;
					}
					if (tarUa == item2)
					{
						continue;
					}
					if (num <= 0)
					{
						break;
					}
					float posX2 = item2.transform.localPosition.x;
					float num3 = (float)(int)Skill.uatkRange + item2.m_fSizeXRange / 2f;
					if (Math.Abs(posX2 - tarUa.transform.localPosition.x) <= num3)
					{
						unitList.Add(item2);
						num--;
					}
				}
				return;
			}
		}
		// A line measured from the caster: the reach is uatkRange plus half the caster's width,
		// tested against each unit's near edge, in front of the caster only.
		if (Skill.cAtkType == _SKILL_.RangeType.STRAIGHT)
		{
			int num4 = (int)((float)(int)Skill.uatkRange + srcUa.m_fSizeXRange / 2f);
			List<UnitAction> list3 = ((!tarUa.isLeft) ? m_RightUnitAction : m_LeftUnitAction);
			{
				foreach (UnitAction item3 in list3)
				{
					if (item3.m_nHp <= 0)
					{
						continue;
					}
					if (tarUa == item3)
					{
						continue;
					}
					if (num <= 0)
					{
						break;
					}
					float posX3 = item3.transform.localPosition.x;
					float num5 = posX3 - item3.m_fSizeXRange / 2f;
					float num6 = posX3 + item3.m_fSizeXRange / 2f;
					if (!srcUa.isLeft)
					{
						if (!(posX3 <= srcUa.transform.localPosition.x) || !(num6 >= srcUa.transform.localPosition.x - (float)num4))
						{
							continue;
						}
					}
					else if (!(posX3 >= srcUa.transform.localPosition.x) || !(num5 <= srcUa.transform.localPosition.x + (float)num4))
					{
						continue;
					}
					unitList.Add(item3);
					num--;
				}
				return;
			}
		}
		// ALL replaces the whole list, the target included, with every living unit on the target's
		// side, with no uAtkNum cap.
		if (Skill.cAtkType == _SKILL_.RangeType.ALL)
		{
			unitList = (tarUa.isLeft ? m_LeftUnitAction.FindAll((UnitAction r) => r.m_nHp > 0) : m_RightUnitAction.FindAll((UnitAction r) => r.m_nHp > 0));
		}
	}

	/// <summary>
	/// Area search around a screen X for skills placed by hand. Only BACKFORTH_YOU, which hits the
	/// side opposite bLeft, and BACK_DIST_ALL_GROUP, which hits bLeft's own side, are handled.
	/// bFriend reports which applied. For any other range type it returns false with an empty list.
	/// </summary>
	public bool getAllTargetInAreaByPosX(float PosX, bool bLeft, _SKILL_ Skill, out List<UnitAction> unitList, out bool bFriend)
	{
		unitList = new List<UnitAction>();
		int num = (int)Skill.uAtkNum;
		bFriend = false;
		bool bLeft2;
		if (Skill.cAtkType == _SKILL_.RangeType.BACKFORTH_YOU)
		{
			bFriend = false;
			bLeft2 = !bLeft;
		}
		else
		{
			if (Skill.cAtkType != _SKILL_.RangeType.BACK_DIST_ALL_GROUP)
			{
				return false;
			}
			bFriend = true;
			bLeft2 = bLeft;
		}
		if (Skill.cAtkType == _SKILL_.RangeType.BACKFORTH_YOU || Skill.cAtkType == _SKILL_.RangeType.BACK_DIST_ALL_GROUP)
		{
			List<UnitAction> list = (bLeft2 ? m_LeftUnitAction : m_RightUnitAction);
			foreach (UnitAction item in list)
			{
				if (item.m_nHp <= 0)
				{
					continue;
				}
				if (num <= 0)
				{
					break;
				}
				float posX = item.transform.localPosition.x;
				float num2 = (float)(int)Skill.uatkRange + item.m_fSizeXRange / 2f;
				if (Math.Abs(posX - PosX) <= num2)
				{
					unitList.Add(item);
					num--;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Plays the attack animation, then spreads the attack's visual effects and damage over every
	/// unit getAllTargetInArea returns. Each hit lands through unitBeHit after the hit object's
	/// delay.
	/// </summary>
	public void unitAttackSkill(UnitAction uaSrc, UnitAction uaTar)
	{
		StartCoroutine(uaSrc.AtkAction());
		List<SkillPicObj> Target = new List<SkillPicObj>();
		List<SkillPicObj> MapArea = new List<SkillPicObj>();
		float fDelay = 0f;
		if (uaSrc.m_AttackSkillPic != null)
		{
			if (uaSrc.m_AttackSkillPic.SkillPic != null)
			{
				SetSkillPic(uaSrc.m_AttackSkillPic, uaSrc.transform.position, out Target, out MapArea);
			}
			if (uaSrc.m_AttackSkillPic.HitObj != null)
			{
				fDelay = uaSrc.m_AttackSkillPic.HitObj.m_fDelay;
			}
		}
		// uPower / 1000 is unsigned integer division, so uPower 1500 gives multiplier 2 and any
		// uPower under 1000 gives 1; m_nAtk 100 with uPower 1500 gives 200.
		int num = (int)((long)uaSrc.m_nAtk * (long)(1u + uaSrc.m_AttackSkillGameData.uPower / 1000));
		int num2 = (int)uaSrc.m_AttackSkillGameData.uTenacityDmg + uaSrc.m_nTenacityDamage_Add;
		List<UnitAction> unitList = new List<UnitAction>();
		getAllTargetInArea(uaSrc, uaTar, uaSrc.m_AttackSkillGameData, out unitList);
		foreach (UnitAction item in unitList)
		{
			// Damage is attack minus defence times the race and arms ratio, and never less than
			// 10% of attack or 1. Example: 200 against defence 50 with ratio 1.3 gives 195;
			// against defence 190 it gives 10, which is raised to 20. A target with a DAMAGE_BLOCK
			// buff takes 1.
			int num3 = num - item.m_nDef;
			float heroRaceAndArmyTypeDamageRatio = getHeroRaceAndArmyTypeDamageRatio(uaSrc, item);
			float num4 = (float)num3 * heroRaceAndArmyTypeDamageRatio;
			int num5 = 1;
			if (!item.m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.DAMAGE_BLOCK))
			{
				num5 = ((!((num4 <= 0f) | ((double)num4 < (double)num * 0.1))) ? ((int)num4) : (((int)((double)num * 0.1) > 0) ? ((int)((double)num * 0.1)) : 1));
			}
			foreach (SkillPicObj item2 in Target)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(item.gameObject, item2, item.transform.position, null, uaSrc.isLeft));
			}
			foreach (SkillPicObj item3 in MapArea)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(m_battleWndInstance.m_BattleStage, item3, item.transform.position, null, uaSrc.isLeft));
			}
			if (uaSrc.m_AttackSkillPic != null)
			{
				StartCoroutine(m_battleWndInstance.SkillEffectByHit(item.gameObject, uaSrc.m_AttackSkillPic.HitObj, item.transform.position, item.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE));
			}
			// Map-area effects play only for the first target, because the list is emptied after
			// it.
			MapArea.Clear();
			StartCoroutine(unitBeHit(item, num5, num2, fDelay));
		}
	}

	/// <summary>
	/// Called back by a finished cut-in. It drops the head of the queue and starts the next one;
	/// after EndBattle it does nothing.
	/// </summary>
	public void NextCutIn()
	{
		if (m_bIsBattleBegin)
		{
			CutInList.RemoveAt(0);
			if (CutInList.Count > 0)
			{
				CutInList[0].Ini();
			}
		}
	}

	/// <summary>
	/// Called back by a cut-in to remove its GameObject at once.
	/// </summary>
	public void EndCutIn(GameObject Obj)
	{
		UnityEngine.Object.DestroyImmediate(Obj);
	}

	/// <summary>
	/// Plays the cast animation, queues the cut-in, applies any self effect, then hits every unit
	/// in the skill's area. Enemy targets take damage, while same-side targets get only buffs or,
	/// for DAMAGE_HOLD_NO_DEAD, negative damage.
	/// </summary>
	public void unitCastSkill(UnitAction uaSrc, UnitAction uaTar)
	{
		StartCoroutine(uaSrc.CastAction());
		// The cast multiplier is 1 + (uPower * m_nGodPowerSkillPower_Add / 10000 + skill-power
		// buff + m_uSkillPower_Add) / 1000 in integer steps. With uPower 2000, add 10000, buff 0
		// and bonus 500, that is 1 + 2500 / 1000 = 3; with add 0, uPower contributes nothing.
		int num = (int)((long)uaSrc.m_nAtk * (1L + (((long)uaSrc.m_CastSkillGameData.uPower * uaSrc.m_nGodPowerSkillPower_Add / 10000 + uaSrc.m_nSkillPower_Buff + uaSrc.m_uSkillPower_Add) / 1000)));
		// Negative amount equal to a third of the cast damage, rounded; unitBeHit passes it to
		// ChangeHP as a negative damage.
		int num2 = -1 * (int)Math.Round((float)num / 3f);
		float fDelay = 0f;
		if (uaSrc.m_CastSkillPic != null && uaSrc.m_CastSkillPic.HitObj != null)
		{
			fDelay = uaSrc.m_CastSkillPic.HitObj.m_fDelay;
		}
		CutInList.Add(new CutInObj(m_battleWndInstance.gameObject, uaSrc.isLeft, uaSrc.m_heroGameData.pHeroShowSprite, uaSrc.m_heroGameData.pHeroShowAtlas, uaSrc.m_CastSkillGameData.pName, NextCutIn, EndCutIn));
		// A new cut-in starts at once only when the queue was empty; otherwise it waits for
		// NextCutIn.
		if (CutInList.Count == 1)
		{
			CutInList[0].Ini();
		}
		bool flag = uaSrc.m_CastSkillGameData.nEffect != 0;
		// Effects aimed at the caster (EffectTarget.ME) run once, before any targets are
		// processed.
		if (flag && uaSrc.m_CastSkillGameData.uEffectTarget == _SKILL_.EffectTarget.ME)
		{
			if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_HOLD_NO_DEAD)
			{
				StartCoroutine(unitBeHit(uaSrc, num2, 0, fDelay));
			}
			else
			{
				SetEffectSelf(uaSrc);
			}
		}
		List<SkillPicObj> Target = new List<SkillPicObj>();
		List<SkillPicObj> MapArea = new List<SkillPicObj>();
		if (uaSrc.m_CastSkillPic != null && uaSrc.m_CastSkillPic.SkillPic != null)
		{
			SetSkillPic(uaSrc.m_CastSkillPic, uaSrc.transform.position, out Target, out MapArea);
		}
		// True when the main target is on the caster's side, as when friend skills flipped the
		// search.
		bool flag2 = uaSrc.isLeft == uaTar.isLeft;
		List<UnitAction> unitList = new List<UnitAction>();
		getAllTargetInArea(uaSrc, uaTar, uaSrc.m_CastSkillGameData, out unitList);
		int num3 = (int)uaSrc.m_CastSkillGameData.uTenacityDmg + uaSrc.m_nTenacityDamage_Add;
		foreach (UnitAction item in unitList)
		{
			if (flag && uaSrc.m_CastSkillGameData.uEffectTarget == _SKILL_.EffectTarget.TAR)
			{
				item.BuffTar(uaSrc.m_CastSkillGameData);
			}
			foreach (SkillPicObj item2 in Target)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(item.gameObject, item2, item.transform.position, null, uaSrc.isLeft));
			}
			foreach (SkillPicObj item3 in MapArea)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(m_battleWndInstance.m_BattleStage, item3, item.transform.position, null, uaSrc.isLeft));
			}
			if (uaSrc.m_CastSkillPic != null)
			{
				StartCoroutine(m_battleWndInstance.SkillEffectByHit(item.gameObject, uaSrc.m_CastSkillPic.HitObj, item.transform.position, item.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE));
			}
			MapArea.Clear();
			if (!flag2)
			{
				int val = num - item.m_nDef;
				float heroRaceAndArmyTypeDamageRatio = getHeroRaceAndArmyTypeDamageRatio(uaSrc, item);
				float num4 = (float)val * heroRaceAndArmyTypeDamageRatio;
				int damage1time = 1;
				if (!item.m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.DAMAGE_BLOCK))
				{
					damage1time = ((!((num4 <= 0f) | ((double)num4 < (double)num * 0.1))) ? ((int)num4) : (((int)((double)num * 0.1) > 0) ? ((int)((double)num * 0.1)) : 1));
				}
				// The three kill effects set the damage to the target's full HP for one camp each:
				// KILL_ROBOT_BUILD for HERO, KILL_MONSTER_BUILD for HUMAN and KILL_HERO_BUILD for
				// MONSTER.
				if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_KILL_ROBOT_BUILD)
				{
					if (item.m_heroGameData.cCamp == _HERODATA_.Race.HERO)
					{
						damage1time = item.m_nHp;
					}
				}
				if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_KILL_MONSTER_BUILD)
				{
					if (item.m_heroGameData.cCamp == _HERODATA_.Race.HUMAN)
					{
						damage1time = item.m_nHp;
					}
				}
				else if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_KILL_HERO_BUILD && item.m_heroGameData.cCamp == _HERODATA_.Race.MONSTER)
				{
					damage1time = item.m_nHp;
				}
				// DAMAGE_MOREINFO repeats the hit fEffectValue times, 0.1 s apart, inside
				// unitBeHit.
				if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_MOREINFO)
				{
					StartCoroutine(unitBeHit(item, damage1time, num3, fDelay, (int)uaSrc.m_CastSkillGameData.fEffectValue));
				}
				else
				{
					StartCoroutine(unitBeHit(item, damage1time, num3, fDelay));
				}
			}
			else if (uaSrc.m_CastSkillGameData.uEffectTarget == _SKILL_.EffectTarget.TAR && uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.DAMAGE_HOLD_NO_DEAD)
			{
				StartCoroutine(unitBeHit(item, num2, 0, fDelay));
			}
		}
	}

	/// <summary>
	/// Self effects: PULS_FAITH_BY_HERODEAD hands the skill range and the opposite side's spawn X
	/// to ForEffectID23, CREATE_MONSTER queues a unit with hero ID fEffectValue beside the caster,
	/// and every other effect becomes a self buff.
	/// </summary>
	private void SetEffectSelf(UnitAction uaSrc)
	{
		if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.PULS_FAITH_BY_HERODEAD)
		{
			uaSrc.ForEffectID23((int)uaSrc.m_CastSkillGameData.uatkRange, getHeroInitPosX(!uaSrc.isLeft));
		}
		else if (uaSrc.m_CastSkillGameData.nEffect == SVR_DEFINE.SKILLEFFECT.CREATE_MONSTER)
		{
			// Queued rather than spawned, because this runs inside BattleCalc's loops over the
			// unit lists.
			m_WaitCreateHero.Add(new WaitCreateHeroRecord((uint)uaSrc.m_CastSkillGameData.fEffectValue, uaSrc.m_uLv, uaSrc.isLeft, uaSrc.transform.localPosition.x, 0f));
		}
		else
		{
			uaSrc.BuffSelf(uaSrc.m_CastSkillGameData);
		}
	}

	/// <summary>
	/// Loads the par0003_1 particle, attaches it to the castle 5 units nearer on Z, and plays it.
	/// </summary>
	public void CastleDeathEffect(UnitAction ua)
	{
		ParticleSystem component = GData.dataLoadManager.LoadObject("par0003_1", "OOMDATA/PARTICLE/par0003_1/").GetComponent<ParticleSystem>();
		component.transform.parent = ua.transform;
		component.transform.position = ua.transform.position + new Vector3(0f, 0f, -5f);
		component.gameObject.SetActive(value: true);
		component.Play();
	}

	/// <summary>
	/// Applies one hit after fDelay seconds, repeated nDamgeTimes times 0.1 s apart. Each repeat
	/// shows the number, changes HP and, for the left main castle, adds to the castle damage
	/// record; tenacity damage applies only on the first repeat. Death ends the repeats, and
	/// survivors may shake (castles) or be knocked back.
	/// </summary>
	public IEnumerator unitBeHit(UnitAction uaHit, int nHPDmg, int nTenacityDmg, float fDelay, int nDamgeTimes = 1)
	{
		yield return new WaitForSeconds(fDelay);
		if (m_uStageID == 1 || m_uStageID == 2 || m_uStageID == 3)
		{
			// On stage IDs 1 to 3 right-side units take no HP damage.
			if (!uaHit.isLeft)
			{
				nHPDmg = 0;
			}
		}
		while (nDamgeTimes > 0)
		{
			Vector3 num = new Vector3(0f, uaHit.m_fSizeYRange, 0f);
			StartCoroutine(m_battleWndInstance.DamageNumberEffect(0f, nHPDmg, uaHit.transform.localPosition + num, uaHit.isLeft));
			uaHit.ChangeHP(-nHPDmg);
			if (uaHit.name == m_pLeftMainCastleUnitActionName)
			{
				UpdateBattleRecord(BattleRecordType.EnemyCastleHpDamage, nHPDmg);
			}
			uaHit.CostTenacity(nTenacityDmg);
			if (uaHit.m_nHp <= 0)
			{
				// Several coroutines can hit the same unit, so bDeath makes the death handling run
				// only once even after further damage.
				if (uaHit.bDeath)
				{
					break;
				}
				uaHit.bDeath = true;
				// Any death, on either side, adds the unit's m_nFaithPoint to the shared pool.
				UpdateFaithPoint(m_nTotalFaithPoint + uaHit.m_nFaithPoint);
				if (uaHit.isLeft)
				{
					UpdateBattleRecord(BattleRecordType.EnemyKilled, (int)uaHit.m_heroGameData.id);
				}
				// The god's death restarts the god button timer.
				if (uaHit.name == m_pGodUnitActionName)
				{
					m_battleWndInstance.BeginGodHeroObjTiming();
				}
				// Main castles get the particle effect instead of the death animation.
				if (uaHit.name == m_pLeftMainCastleUnitActionName || uaHit.name == m_pRightMainCastleUnitActionName)
				{
					CastleDeathEffect(uaHit);
				}
				else
				{
					StartCoroutine(uaHit.DeahthAction());
				}
				nDamgeTimes = 0;
			}
			else
			{
				if (nHPDmg > 0 && uaHit.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE)
				{
					StartCoroutine(uaHit.CastleShock());
				}
				// A moving unit whose tenacity is used up gets it reset and is knocked back 100
				// toward its own spawn line.
				if (uaHit.m_nMoveSpeed > 0 && uaHit.m_nTenacity <= 0)
				{
					uaHit.ReSetTenacity();
					StartCoroutine(uaHit.knockBackAction(getHeroInitPosX(uaHit.isLeft), 100f));
				}
			}
			nDamgeTimes--;
			nTenacityDmg = 0;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public int getUnitSerialInBattle()
	{
		// Pre-increment: the first call returns 1.
		return ++m_nUnitActionSerialCounter;
	}

	public bool IsPauseBattle => m_bIsBattlePause;

	/// <summary>
	/// Toggles pause and returns the new state. The indicator argument matters only when pausing.
	/// Example: paused at 50 and resumed at 58 extends the time limit and m_fTotalPauseTime by 8.
	/// </summary>
	public bool PauseBattle(bool bShowPauseBattleIndicator = true)
	{
		if (m_bIsBattlePause)
		{
			m_bIsBattlePause = false;
			float num = Time.time - m_fPauseTime;
			m_fBattleMinLimitEndTime += num;
			m_fTotalPauseTime += num;
			m_battleWndInstance.ShowPauseBattleIndicator(bShow: false);
		}
		else
		{
			m_fPauseTime = Time.time;
			m_bIsBattlePause = true;
			foreach (UnitAction item in m_LeftUnitAction)
			{
				item.MoveStop();
			}
			foreach (UnitAction item2 in m_RightUnitAction)
			{
				item2.MoveStop();
			}
			m_battleWndInstance.ShowPauseBattleIndicator(bShowPauseBattleIndicator);
		}
		return m_bIsBattlePause;
	}

	/// <summary>
	/// Auto-battle is allowed only on stages the player has a record for with cRate 3.
	/// </summary>
	public bool CanAutoBattle()
	{
		if (GData.PlayerParams.m_StageDatas.TryGetValue(m_uStageID, out var value) && value.cRate == 3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Toggles auto-battle and its indicator, and does nothing when CanAutoBattle is false.
	/// </summary>
	public void AutoBattle()
	{
		if (CanAutoBattle())
		{
			if (m_bIsPlayerAutoBattle)
			{
				m_bIsPlayerAutoBattle = false;
				m_battleWndInstance.ShowAutoBattleIndicator(bShow: false);
			}
			else
			{
				m_bIsPlayerAutoBattle = true;
				m_battleWndInstance.ShowAutoBattleIndicator(bShow: true);
			}
		}
	}

	/// <summary>
	/// Stops the battle and sends the graded result to BattleWnd. The play time excludes pauses:
	/// starting at 10, ending at 130 with 20 s paused gives 100 s. Grading happens before the unit
	/// lists are emptied.
	/// </summary>
	public void EndBattle()
	{
		m_bIsBattleBegin = false;
		float fBattleTime = Time.time - m_fBattleStartTime - m_fTotalPauseTime;
		foreach (UnitAction item in m_LeftUnitAction)
		{
			item.MoveStop();
		}
		foreach (UnitAction item2 in m_RightUnitAction)
		{
			item2.MoveStop();
		}
		byte battleResult = GetBattleResult(fBattleTime);
		CutInList.Clear();
		m_RightUnitAction.Clear();
		m_LeftUnitAction.Clear();
		// Stage IDs 1 to 3 always report result 3, and both item counts are set to -1.
		if (m_uStageID == 1 || m_uStageID == 2 || m_uStageID == 3)
		{
			m_nUseItem1Count = -1;
			m_nUseItem2Count = -1;
			battleResult = 3;
		}
		m_battleWndInstance.EndBattle(m_uStageID, battleResult);
	}

	/// <summary>
	/// Damage multiplier as the product of an arms factor and a race factor, each 1 unless the
	/// attacker has the advantage. Arms: BOW over AXE, SWORD over BOW, AXE over SWORD. Race: HERO
	/// over HUMAN, HUMAN over MONSTER, MONSTER over HERO. Each advantage is 1.3 plus the attacker's
	/// matching bonus, so BOW against AXE with a 0.1 bow bonus and HERO against HUMAN with no bonus
	/// gives 1.4 × 1.3 = 1.82.
	/// </summary>
	public float getHeroRaceAndArmyTypeDamageRatio(UnitAction uaSrc, UnitAction uaTar)
	{
		float num = 1f;
		float num2 = 1f;
		// For the JP and JP_TEST version types the arms factor stays 1; only the race factor
		// applies.
		if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
		{
			num = 1f;
		}
		else
		{
			if (uaSrc.m_heroGameData.cArmyType == _HERODATA_.Arms.BOW && uaTar.m_heroGameData.cArmyType == _HERODATA_.Arms.AXE)
			{
				num = 1.3f + uaSrc.m_fToBow;
			}
			if (uaSrc.m_heroGameData.cArmyType == _HERODATA_.Arms.SWORD && uaTar.m_heroGameData.cArmyType == _HERODATA_.Arms.BOW)
			{
				num = 1.3f + uaSrc.m_fToSword;
			}
			if (uaSrc.m_heroGameData.cArmyType == _HERODATA_.Arms.AXE && uaTar.m_heroGameData.cArmyType == _HERODATA_.Arms.SWORD)
			{
				num = 1.3f + uaSrc.m_fToAxe;
			}
		}
		switch (uaSrc.m_heroGameData.cCamp)
		{
		case _HERODATA_.Race.HERO:
			if (uaTar.m_heroGameData.cCamp == _HERODATA_.Race.HUMAN)
			{
				num2 = 1.3f + uaSrc.m_fToHuman;
			}
			break;
		case _HERODATA_.Race.HUMAN:
			if (uaTar.m_heroGameData.cCamp == _HERODATA_.Race.MONSTER)
			{
				num2 = 1.3f + uaSrc.m_fToMonster;
			}
			break;
		case _HERODATA_.Race.MONSTER:
			if (uaTar.m_heroGameData.cCamp == _HERODATA_.Race.HERO)
			{
				num2 = 1.3f + uaSrc.m_fToHero;
			}
			break;
		}
		return num * num2;
	}

	/// <summary>
	/// Sets the faith pool to nFaithPoint and refreshes the god and item buttons' affordability
	/// against each skill's uFaithCost. Item buttons are marked unaffordable while their skill ID
	/// is 0.
	/// </summary>
	public void UpdateFaithPoint(int nFaithPoint)
	{
		m_nTotalFaithPoint = nFaithPoint;
		m_battleWndInstance.setPlayerFaithPoint(m_nTotalFaithPoint);
		if (m_nTotalFaithPoint >= (long)_GAMEDATA_<uint, _SKILL_>.GetData(m_uSummonGodSkillID).uFaithCost)
		{
			m_battleWndInstance.SetGodHeroObjCostEnough(bEnough: true);
		}
		else
		{
			m_battleWndInstance.SetGodHeroObjCostEnough(bEnough: false);
		}
		if (m_uUseItem1SkillID > 0 && m_nTotalFaithPoint >= (long)_GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem1SkillID).uFaithCost)
		{
			m_battleWndInstance.SetItem1ObjCostEnough(bEnough: true);
		}
		else
		{
			m_battleWndInstance.SetItem1ObjCostEnough(bEnough: false);
		}
		if (m_uUseItem2SkillID > 0 && m_nTotalFaithPoint >= (long)_GAMEDATA_<uint, _SKILL_>.GetData(m_uUseItem2SkillID).uFaithCost)
		{
			m_battleWndInstance.SetItem2ObjCostEnough(bEnough: true);
		}
		else
		{
			m_battleWndInstance.SetItem2ObjCostEnough(bEnough: false);
		}
		// Once bit 0x40 of the player flag is set but 0x100 is not, reaching 300 faith opens
		// tutorial window 30.
		if ((GData.PlayerParams.m_SelfData.uFlag & 0x40u) == 0)
		{
			return;
		}
		if ((GData.PlayerParams.m_SelfData.uFlag & 0x100u) == 0 && m_nTotalFaithPoint >= 300)
		{
			TutorialWndExCreator.CreateTutorialWndEx(30u);
		}
	}

	/// <summary>
	/// Only switches BattleWnd into choosing a spot for the skill; nothing is spent here.
	/// </summary>
	public void ManuallyCastSkill(uint uSkillID)
	{
		UnityEngine.Debug.Log("ManuallyCastSkill" + uSkillID);
		m_battleWndInstance.SwitchDecideCastSkillPosMode(uSkillID);
	}

	/// <summary>
	/// Compares the skill's faith cost with the pool only, without looking at cooldowns or item
	/// counts.
	/// </summary>
	public bool CanManuallyCastSkill(uint uSkillID)
	{
		_SKILL_ data = _GAMEDATA_<uint, _SKILL_>.GetData(uSkillID);
		if ((long)data.uFaithCost <= m_nTotalFaithPoint)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses a manual skill at a tapped point, then spends its faith, lowers the item count and
	/// starts the matching cooldown. CREATE_MONSTER skills spawn on the right side at the tap: the
	/// god summon spawns the god with the skill's effect time as its lifetime, and other summons
	/// spawn hero fEffectValue at the player's level. Every other skill goes to CastSkillByItem.
	/// </summary>
	public void ManuallyCastSkillOnPos(uint uSkillID, Vector3 HitPos)
	{
		_SKILL_ data = _GAMEDATA_<uint, _SKILL_>.GetData(uSkillID);
		if (data.nEffect == SVR_DEFINE.SKILLEFFECT.CREATE_MONSTER)
		{
			if (uSkillID == m_uSummonGodSkillID)
			{
				// The god summon pauses through BattleWnd and plays the god cut-in, whose callback
				// is SummonGod.
				m_battleWndInstance.PauseBattle();
				_HERODATA_ data2 = _GAMEDATA_<uint, _HERODATA_>.GetData(m_uSummonGodHeroID);
				m_pGodUnitActionName = AddOneHeroByGameData(m_uSummonGodHeroID, m_uSummonGodHeroLevel, false, HitPos.x, data.uEffectTime);
				new ShowGodCutIn(m_battleWndInstance.m_BattleStage.transform.parent.gameObject, data2.pHeroShowSprite, data2.pOnlyForBigFace, SummonGod);
			}
			else
			{
				AddOneHeroByGameData((uint)data.fEffectValue, GData.PlayerParams.m_SelfData.cLevel, false, HitPos.x, data.uEffectTime);
			}
		}
		else
		{
			CastSkillByItem(data, HitPos);
		}
		UpdateFaithPoint(m_nTotalFaithPoint - (int)data.uFaithCost);
		// An item's cooldown starts only while uses remain; an unlimited item keeps its count and
		// so keeps cooling down.
		if (uSkillID == m_uUseItem1SkillID)
		{
			if (!m_bUseItem1Unlimited)
			{
				m_nUseItem1Count--;
			}
			m_battleWndInstance.setItem1ObjCount(m_nUseItem1Count);
			if (m_nUseItem1Count > 0)
			{
				SetSkillToCD(uSkillID, data.uCoolDown);
			}
		}
		else if (uSkillID == m_uUseItem2SkillID)
		{
			if (!m_bUseItem2Unlimited)
			{
				m_nUseItem2Count--;
			}
			m_battleWndInstance.setItem2ObjCount(m_nUseItem2Count);
			if (m_nUseItem2Count > 0)
			{
				SetSkillToCD(uSkillID, data.uCoolDown);
			}
		}
		else
		{
			SetSkillToCD(uSkillID, data.uCoolDown);
		}
		// Any pending click effects on the god or item buttons are removed after a use.
		if ((UnityEngine.Object)m_battleWndInstance.m_ClickGodEffect != (UnityEngine.Object)null)
		{
			UnityEngine.Object.Destroy(m_battleWndInstance.m_ClickGodEffect);
		}
		if ((UnityEngine.Object)m_battleWndInstance.m_ClickItem1Effect != (UnityEngine.Object)null)
		{
			UnityEngine.Object.Destroy(m_battleWndInstance.m_ClickItem1Effect);
		}
		if ((UnityEngine.Object)m_battleWndInstance.m_ClickItem2Effect != (UnityEngine.Object)null)
		{
			UnityEngine.Object.Destroy(m_battleWndInstance.m_ClickItem2Effect);
		}
	}

	/// <summary>
	/// Sorts a skill's visual entries. Those with m_cTarget 2 play once on the stage at HitPos
	/// straight away, those with m_cType 3 go to MapArea to play at a target's position, and the
	/// rest go to Target to play on each hit unit.
	/// </summary>
	private void SetSkillPic(_SKILLPICDATA_ CastSkillPic, Vector3 HitPos, out List<SkillPicObj> Target, out List<SkillPicObj> MapArea)
	{
		Target = new List<SkillPicObj>();
		MapArea = new List<SkillPicObj>();
		foreach (SkillPicObj item in CastSkillPic.SkillPic)
		{
			if (item.m_cTarget == 2)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(m_battleWndInstance.m_BattleStage, item, HitPos, null, false));
			}
			else if (item.m_cType == 3)
			{
				MapArea.Add(item);
			}
			else
			{
				Target.Add(item);
			}
		}
	}

	/// <summary>
	/// Applies a hand-placed skill around HitPos, aimed from the player's right side. Damage is the
	/// skill's flat uPower minus defence, with no race or arms ratio, and never less than 10% of
	/// uPower or 1. For example, 300 against defence 100 gives 200, and against 290 it gives 10,
	/// which is raised to 30. Friendly skills instead pass -uPower as negative damage.
	/// </summary>
	private void CastSkillByItem(_SKILL_ Skill, Vector3 HitPos)
	{
		int val = (int)Skill.uPower;
		bool flag = Skill.nEffect != SVR_DEFINE.SKILLEFFECT.INVILD;
		_SKILLPICDATA_ data = _GAMEDATA_<uint, _SKILLPICDATA_>.GetData(Skill.uSkillPicID);
		List<SkillPicObj> Target = new List<SkillPicObj>();
		List<SkillPicObj> MapArea = new List<SkillPicObj>();
		float num = 0f;
		if (data != null)
		{
			if (data.HitObj != null)
			{
				num = data.HitObj.m_fDelay;
			}
			SetSkillPic(data, HitPos, out Target, out MapArea);
		}
		List<UnitAction> unitList = new List<UnitAction>();
		getAllTargetInAreaByPosX(HitPos.x, bLeft: false, Skill, out unitList, out var bFriend);
		int num2 = (int)Skill.uTenacityDmg;
		foreach (UnitAction item in unitList)
		{
			if (flag && Skill.uEffectTarget == _SKILL_.EffectTarget.TAR)
			{
				item.BuffTar(Skill);
			}
			foreach (SkillPicObj item2 in Target)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(item.gameObject, item2, item.transform.position, null, false));
			}
			foreach (SkillPicObj item3 in MapArea)
			{
				StartCoroutine(m_battleWndInstance.SkillEffect(m_battleWndInstance.m_BattleStage, item3, item.transform.position, null, false));
			}
			if (data != null)
			{
				StartCoroutine(m_battleWndInstance.SkillEffectByHit(item.gameObject, data.HitObj, item.transform.position, item.m_heroGameData.cCamp == _HERODATA_.Race.CASTLE));
			}
			MapArea.Clear();
			if (!bFriend)
			{
				int num3 = 0;
				if (Skill.uPower != 0)
				{
					int val2 = val - item.m_nDef;
					if (item.m_Buff.ContainsKey(SVR_DEFINE.SKILLEFFECT.DAMAGE_BLOCK))
					{
						num3 = 1;
					}
					else
					{
						float num4 = val2;
						num3 = ((!(num4 <= 0f || num4 < (float)val * 0.1f)) ? ((int)num4) : (((int)((float)val * 0.1f) > 0) ? ((int)((float)val * 0.1f)) : 1));
					}
				}
				// Hits with neither HP nor tenacity damage are skipped.
				if (num3 != 0 || num2 != 0)
				{
					StartCoroutine(unitBeHit(item, num3, num2, num));
				}
			}
			else if (Skill.uPower != 0)
			{
				StartCoroutine(unitBeHit(item, -1 * val, 0, num));
			}
		}
	}

	/// <summary>
	/// Callback of the god cut-in. It covers the screen with the loading layer and plays the birth
	/// effect on the last right-side unit, where AddOneHeroByGameData appended the god, then hands
	/// off to SummonGodShowEnd.
	/// </summary>
	private void SummonGod()
	{
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.OnlyForCover, false);
		UnitAction unitAction = m_RightUnitAction[m_RightUnitAction.Count - 1];
		SkillPicObj skill = new SkillPicObj("par0005_1", 0, 0, "0,0,0", 0f, 1f, "battle_godbirth");
		StartCoroutine(m_battleWndInstance.SkillEffect(unitAction.gameObject, skill, unitAction.transform.position, SummonGodShowEnd, bIsParentLeft: false));
	}

	/// <summary>
	/// Calls BattleWnd's PauseBattle a second time, pairing with the call made before the summon,
	/// and removes the loading cover.
	/// </summary>
	private void SummonGodShowEnd(object Obj)
	{
		m_battleWndInstance.PauseBattle();
		MainScreenEx.m_MainScreenEx.CloseLoading(null);
	}

	/// <summary>
	/// Starts the cooldown on the button matching the skill ID; the god button also stops its
	/// timer. Unmatched IDs are ignored.
	/// </summary>
	private void SetSkillToCD(uint uSkillID, float fCDTime)
	{
		if (uSkillID == m_uSummonGodSkillID)
		{
			m_battleWndInstance.setGodHeroObjCDTime(fCDTime);
			m_battleWndInstance.StopGodHeroObjTiming();
		}
		else if (uSkillID == m_uUseItem1SkillID)
		{
			m_battleWndInstance.setItem1ObjCDTime(fCDTime);
		}
		else if (uSkillID == m_uUseItem2SkillID)
		{
			m_battleWndInstance.setItem2ObjCDTime(fCDTime);
		}
	}

	public int GetTotalFaithPoint()
	{
		return m_nTotalFaithPoint;
	}

	/// <summary>
	/// BattleWinOrLose sets the win flag from whether nParam is positive, EnemyKilled appends a
	/// hero ID, and EnemyCastleHpDamage adds to the damage total.
	/// </summary>
	private void UpdateBattleRecord(BattleRecordType type, int nParam)
	{
		switch (type)
		{
		case BattleRecordType.BattleWinOrLose:
			if (nParam > 0)
			{
				m_bRecordBattleWinOrLose = true;
			}
			else
			{
				m_bRecordBattleWinOrLose = false;
			}
			break;
		case BattleRecordType.EnemyKilled:
			m_RecordAllEnemyKilledList.Add(nParam);
			break;
		case BattleRecordType.EnemyCastleHpDamage:
			m_nEnemyCastleHpDamage += nParam;
			break;
		}
	}

	public int GetBattleRecordOfEnemyKilled()
	{
		return m_RecordAllEnemyKilledList.Count;
	}

	public int GetBattleRecordOfEnemyCastleHpDamage()
	{
		return m_nEnemyCastleHpDamage;
	}

	/// <summary>
	/// Grades a won battle from 0 to 3. Killing at least nStageEval1Param enemies adds 1, killing
	/// hero nStageEval2Param adds 1, and a time of at most 1 minute adds 3 (at most 3 minutes adds
	/// 1); the total is capped at 3. Example: 2 minutes with the kill count met gives 2. A battle
	/// without the win flag gives 0.
	/// </summary>
	private byte GetBattleResult(float fBattleTime)
	{
		_OOMSTAGEDATA_ data = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(m_uStageID);
		int num = 0;
		if (m_bRecordBattleWinOrLose)
		{
			if (data.nStageEval1Param > 0 && m_RecordAllEnemyKilledList.Count >= data.nStageEval1Param)
			{
				num++;
			}
			if (data.nStageEval2Param > 0 && m_RecordAllEnemyKilledList.Contains(data.nStageEval2Param))
			{
				num++;
			}
			float num2 = fBattleTime / 60f;
			if (num2 <= 1f)
			{
				num += 3;
			}
			else if (num2 <= 3f)
			{
				num++;
			}
		}
		byte b = 0;
		return (byte)((num == 0) ? 0 : ((num == 1) ? 1 : ((num == 2) ? 2 : ((num < 3) ? b : 3))));
	}

	/// <summary>
	/// Applies the stage's special rule from nStageCond. Rule 5 scales the matching hero's stats,
	/// rules 6, 9 and 10 start a time limit of nStageCondParam seconds, rule 7 limits every slot to
	/// one unit, and rule 8 forbids the slots enumerated after the first nStageCondParam.
	/// </summary>
	private void CheckBattleStageCondtion()
	{
		_OOMSTAGEDATA_ data = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(m_uStageID);
		if (data.nStageCond == 5)
		{
			foreach (KeyValuePair<int, HeroDataForBattle> item in m_HeroDataForBattleDict)
			{
				HeroDataForBattle value = item.Value;
				if ((long)value.heroGameData.id == data.nStageCondParam)
				{
					// 1 + nStageEffect / 10000 is integer math, so nStageEffect 5000 gives ×1 and
					// 15000 gives ×2. Only the first slot with a matching hero ID is changed.
					value.nAtk = value.nAtk * (1 + data.nStageEffect / 10000);
					value.nDef = value.nDef * (1 + data.nStageEffect / 10000);
					value.nHp = value.nHp * (1 + data.nStageEffect / 10000);
					break;
				}
			}
		}
		else
		{
			if (data.nStageCond != 6 && data.nStageCond != 9 && data.nStageCond != 10)
			{
				if (data.nStageCond != 7)
				{
					if (data.nStageCond == 8)
					{
						int num = data.nStageCondParam;
						if (num <= 0)
						{
							return;
						}
						foreach (KeyValuePair<int, HeroDataForBattle> item3 in m_HeroDataForBattleDict)
						{
							if (num <= 0)
							{
								m_battleWndInstance.SetPlayerTeamHeroObjForbidden(item3.Key);
							}
							// The count runs down as slots are enumerated, so once it reaches zero
							// every later slot is forbidden.
							num--;
						}
					}
					return;
				}
				{
					foreach (KeyValuePair<int, HeroDataForBattle> item4 in m_HeroDataForBattleDict)
					{
						HeroDataForBattle value3 = item4.Value;
						value3.nHeroCount = 1;
						m_battleWndInstance.setPlayerTeamHeroObjCount(item4.Key, 1);
					}
					return;
				}
			}
			// Without a positive parameter these rules start no limit.
			if (data.nStageCondParam > 0)
			{
				m_fBattleMinLimitBeginTime = Time.time;
				m_fBattleMinLimitEndTime = m_fBattleMinLimitBeginTime + (float)data.nStageCondParam;
				m_fBattleMinLimitLastShowTime = m_fBattleMinLimitEndTime - m_fBattleMinLimitBeginTime;
				m_battleWndInstance.ShowMinLimitTimeLabel(bShow: true);
				m_battleWndInstance.UpdateMinLimitTimeLabel(m_fBattleMinLimitLastShowTime);
			}
		}
	}

	/// <summary>
	/// Called when a unit's lifetime runs out. The god's expiry restarts the god timer. A unit not
	/// yet dead is marked dead, the battle is paused through BattleWnd, and the par0005_2 effect
	/// plays before GodDone. The loading cover is shown either way.
	/// </summary>
	private void OnUnitActionLifeTimeUpCallback(GameObject obj)
	{
		UnitAction component = obj.GetComponent<UnitAction>();
		if (component.name == m_pGodUnitActionName)
		{
			m_battleWndInstance.BeginGodHeroObjTiming();
		}
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.OnlyForCover, false);
		if (!component.bDeath)
		{
			component.bDeath = true;
			m_battleWndInstance.PauseBattle();
			SkillPicObj skill = new SkillPicObj("par0005_2", 0, 0, "0,0,0", 0f, 1f, "battle_godgone");
			StartCoroutine(m_battleWndInstance.SkillEffect(component.gameObject, skill, component.transform.position, GodDone, bIsParentLeft: false));
		}
	}

	/// <summary>
	/// Removes the expired unit without a death animation, calls BattleWnd's PauseBattle again to
	/// pair with the earlier call, and closes the loading cover.
	/// </summary>
	private void GodDone(object Obj)
	{
		GameObject gameObject = Obj as GameObject;
		gameObject.GetComponent<UnitAction>().DeadButNoAnimation();
		m_battleWndInstance.PauseBattle();
		MainScreenEx.m_MainScreenEx.CloseLoading(null);
	}
}
