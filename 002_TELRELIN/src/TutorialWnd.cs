/*
 * Runs a tutorial as a sequence of steps loaded for one ID. Init fetches the step list and shows
 * the first step, and Next advances through it until the list runs out and the window destroys
 * itself. Each step is sent by its type to AssignClick, MainTip or SmallTip. These share one main
 * tip, a growing list of small tips, at most one arrow, and a box collider whose click handler
 * decides whether clicking it advances. Binding steps call one of the parameterless methods at the
 * end of the class by name through SendMessage. Each of those wraps a button of a window reached
 * through MainScreenEx in an AddEventBtn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialWnd : MonoBehaviour
{
    private uint m_uID;
    /// <summary>
    /// Position of the step currently shown in m_TutorialList; starts at 0 in Init and only Next
    /// increments it.
    /// </summary>
    private int m_nIndex;
    private List<TELRELIN.GameData._TUTORIALDATA_> m_TutorialList;

    /// <summary>
    /// Filled through the ref argument of ShowMainTip in Init, so every step handler assumes Init
    /// ran first.
    /// </summary>
    public MainTip m_MainTip;
    /// <summary>
    /// The single arrow instance for the current binding step; it is destroyed before a new one is
    /// loaded and again in Next, so at most one exists.
    /// </summary>
    public GameObject m_ArrowTarget;
    /// <summary>
    /// Collider whose onClick is set to Next by tip steps and cleared by binding steps, which
    /// decides whether a click on it advances the tutorial.
    /// </summary>
    public BoxCollider m_Box;
    public GameObject m_TeamEditObj;

    /// <summary>
    /// Small tips accumulate across steps and are only destroyed when a step sets bDelSmallTip, or
    /// when SelectFriend runs.
    /// </summary>
    private List<SmallTip> m_SmallTip = new List<SmallTip>();
    public List<EventBtn> m_EventBtnList = new List<EventBtn>();
    /// <summary>
    /// Set by a small-tip step whose second parameter is "1"; the next call to Next then destroys
    /// all small tips and clears the flag.
    /// </summary>
    public bool bDelSmallTip;
    void Start()
    {
       
	}

    void Update()
    {
    }

    public void Init(uint uID)
    {
        // If no steps exist for the ID, the window destroys itself at once and no tip is created.
        m_TutorialList = TELRELIN.GameData._TUTORIALDATA_.Range(uID);
        if (m_TutorialList.Count < 1)
        {
            DestroyImmediate(gameObject);
            return;
        }
        new ShowMainTip(string.Empty,
                gameObject,
                ref m_MainTip,
                new Vector3(0, 130, 0));
        // The first step is shown immediately, so the player sees it as soon as the creator calls
        // Init.
        m_nIndex = 0;
        UpdateData(m_TutorialList[m_nIndex]);
    }

    /// <summary>
    /// Step types other than the three checked here do nothing, so the box keeps whatever click
    /// handler the previous step left on it.
    /// </summary>
    private void UpdateData(TELRELIN.GameData._TUTORIALDATA_ t_TutorialData)
    {
        if (t_TutorialData.cType == TELRELIN.GameData._TUTORIALDATA_.Type.E_BIND)
        {
            AssignClick(t_TutorialData);
        }
        else if (t_TutorialData.cType == TELRELIN.GameData._TUTORIALDATA_.Type.E_MID)
        {
            MainTip(t_TutorialData);
        }
        else if (t_TutorialData.cType == TELRELIN.GameData._TUTORIALDATA_.Type.E_TIP)
        {
            SmallTip(t_TutorialData);
        }
    }
    private void AssignClick(TELRELIN.GameData._TUTORIALDATA_ t_TutorialData)
    {
        // Removes the arrow of a previous binding step so that only one arrow is shown.
        if (m_ArrowTarget != null)
        {
            m_ArrowTarget.SetActive(false);
            DestroyImmediate(m_ArrowTarget);
            m_ArrowTarget = null;
        }
        m_MainTip.m_TipText.text = TELRELIN.GameData._STRINGDATA_.GetString(
            5009);

        // A third parameter of "0" keeps the tips visible during the binding step; any other value
        // hides the main tip and all small tips while the arrow is shown.
        if(t_TutorialData.pParams[2] == "0")
        {
            foreach (SmallTip t_sptemp in m_SmallTip)
            {
                t_sptemp.gameObject.SetActive(true);
            }
            m_MainTip.gameObject.SetActive(true);
        }
        else
        {
            foreach (SmallTip t_sptemp in m_SmallTip)
            {
                t_sptemp.gameObject.SetActive(false);
            }
            m_MainTip.gameObject.SetActive(false);
        }  
        // The second parameter holds four '/'-separated numbers: x, y, z rotation and uniform
        // scale. For example "100/-50/90/1.5" puts the arrow at local (100, -50, -3), turns it 90
        // degrees around z and scales it to (1.5, 1.5, 1).
        float[] fArrowData = TELRELIN.GameData.TransData.StringTransFloat(
            t_TutorialData.pParams[1], 4, '/');
        GameObject t_pTemp = null;
        t_pTemp = GData.dataLoadManager.LoadObject("ArrowTarget"
            , @"OOMGUI/TutorialWnd/");
        t_pTemp.transform.parent = transform;
        t_pTemp.transform.localPosition = new Vector3(fArrowData[0], fArrowData[1], -3);
        t_pTemp.transform.Rotate(new Vector3(0, 0, fArrowData[2]));
        t_pTemp.transform.localScale = new Vector3(fArrowData[3], fArrowData[3], 1);
        m_ArrowTarget = t_pTemp;
        NGUITools.SetActive(m_ArrowTarget, true);
        
        // The box is activated before SendMessage runs, so handlers such as ClickHero can switch
        // it off again for steps where the player must click freely.
        m_Box.gameObject.SetActive(true);
        // The first parameter is the name of a method on this GameObject. With
        // DontRequireReceiver, a name that matches nothing is ignored instead of logging an error.
        SendMessage(t_TutorialData.pParams[0],gameObject,SendMessageOptions.DontRequireReceiver);
        // Clearing onClick means a click on the box no longer calls Next during a binding step, so
        // the step does not advance through the box.
        UIEventListener.Get(m_Box.gameObject).onClick = null;
    }

    private void MainTip(TELRELIN.GameData._TUTORIALDATA_ t_TutorialData)
    {
        //提示框
        float[] fMainTipPos= TELRELIN.GameData.TransData
            .StringTransFloat(t_TutorialData.pParams[0], 2, '/');
        m_MainTip.m_TipText.text = t_TutorialData.pParams[2];
        m_MainTip.transform.localPosition = new Vector3(
            fMainTipPos[0],fMainTipPos[1],0);
        // Play only runs when the tip is not already visible, so consecutive tip steps do not
        // restart its animation.
        if (!m_MainTip.gameObject.activeInHierarchy)
        {
            m_MainTip.Play();
        }
        m_MainTip.gameObject.SetActive(true);
        
        m_Box.gameObject.SetActive(true);
        // Unlike binding steps, a main-tip step advances when the box is clicked.
        UIEventListener.Get( m_Box.gameObject).onClick = Next;
        foreach (SmallTip t_sptemp in m_SmallTip)
        {
            t_sptemp.gameObject.SetActive(true);
        }
    }

    private void SmallTip(TELRELIN.GameData._TUTORIALDATA_ t_TutorialData)
    {
        // A second parameter of "1" marks all small tips shown so far for removal when the player
        // moves to the next step.
        if (t_TutorialData.pParams[1] == "1")
        {
            bDelSmallTip = true;
        }
        //箭头方向
        float[] fArrowDirection = TELRELIN.GameData.TransData
            .StringTransFloat(t_TutorialData.pParams[0], 2, '/');
        SmallTip t_SmallTip = null;
        new ShowSmallTip(t_TutorialData.pParams[2], gameObject, ref t_SmallTip,
        new Vector3(fArrowDirection[0], fArrowDirection[1], -2), true, 1.0f);
        // The new tip is appended, not swapped in, so earlier small tips stay on screen until a
        // deleting step or SelectFriend clears them.
        m_SmallTip.Add(t_SmallTip);
        //teachPic 提示文字框
        m_MainTip.m_TipText.text = TELRELIN.GameData._STRINGDATA_.GetString(
            5008);
        if (!m_MainTip.gameObject.activeInHierarchy)
        {
            m_MainTip.Play();
        }
        foreach (SmallTip t_sptemp in m_SmallTip)
        {
            t_sptemp.gameObject.SetActive(true);
        }
        m_MainTip.gameObject.SetActive(true);
       
        //显示遮挡
        m_Box.gameObject.SetActive(true);
        // As with main-tip steps, clicking the box calls Next.
        UIEventListener.Get(m_Box.gameObject).onClick = Next;
    }

    public void Next(GameObject Obj)
    {
        //检查词条功能
        if (bDelSmallTip)
        {
            // Iterates over a copy, so the loop does not depend on the list while its objects are
            // destroyed; the list is cleared afterwards.
            foreach (SmallTip t_sptemp in m_SmallTip.ToArray())
            {
                t_sptemp.gameObject.SetActive(false);
                DestroyImmediate(t_sptemp.gameObject);
            }
            m_SmallTip.Clear();
            bDelSmallTip = false;
        }
        if (m_ArrowTarget != null)
        {
            m_ArrowTarget.SetActive(false);
            DestroyImmediate(m_ArrowTarget);
            m_ArrowTarget = null;
        }
        // Buttons wrapped for earlier steps are reset, and entries that are null are skipped.
        foreach (EventBtn temp in m_EventBtnList)
        {
            if (temp != null)
            {
                temp.BeReset();
            }
        }
        m_nIndex++;
        // The tutorial ends once the index reaches the list length. With 3 steps, steps 0, 1 and 2
        // are shown, and the Next after step 2 sets the index to 3, where 3 + 1 > 3 ends it.
        if (m_nIndex + 1 > m_TutorialList.Count)
        {
            // Deactivating hides the window at once, while Destroy only removes it later in the
            // frame.
            gameObject.SetActive(false);
            Destroy(gameObject);
            Debug.Log("Destory");
        }
        else
        {
            UpdateData(m_TutorialList[m_nIndex]);
        }
    }

    /// <summary>
    /// This and the following parameterless methods are reached only through SendMessage by name
    /// from binding steps. Renaming one breaks every tutorial step whose first parameter uses that
    /// name. Each does nothing when its window is absent.
    /// </summary>
    void OpenMagicArea()
	{
		//魔法阵按钮
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject MagicBtn;
			MagicBtn =MainScreenEx.m_MainScreenEx.m_MainScreen.GetMagicBtn();
			new AddEventBtn(MagicBtn);
		}	
	}

	void OpenStartSummon()
	{
		//m_BtnObj5  开始召唤按钮
		if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
		{
			GameObject t_StartSummonBtn;
			t_StartSummonBtn = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_BtnObj5;
			new AddEventBtn(t_StartSummonBtn);
		}
	}

	void Summon()
	{
		//m_SummonObj 召唤一次 普通幸运
		if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
		{
			GameObject t_Summon;
			t_Summon = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_SummonObj;
			new AddEventBtn(t_Summon);
		}
	}

	void SummonResult()
	{
		//召唤结果页面确认 m_ResultReturnBtn
		if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
		{
			GameObject t_Summon;
			t_Summon = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_ResultReturnBtn;
			new AddEventBtn(t_Summon);
		}
	}

	void SummonReturn()
	{
		//召唤界面返回按钮 m_ReturnBtn
		if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
		{
			GameObject t_Summon;
			t_Summon = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_ReturnBtn;
			new AddEventBtn(t_Summon);
		}
	}
	
	void OpenTeamEdit()
	{
		//打开布阵
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject TeamBtn;
			TeamBtn =MainScreenEx.m_MainScreenEx.m_MainScreen.GetTeamEdit();
			new AddEventBtn(TeamBtn);
		}

	}

	void GetTeamOne()
	{
		//获得卡牌1
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject Team1;
			Team1 = MainScreenEx.m_MainScreenEx.m_MainScreen.GetTeamOne();
			new AddEventBtn(Team1);
		}
	}

	/// <summary>
	/// Wraps every hero in the selection window and hides the box, so the player can pick any hero
	/// rather than a single target.
	/// </summary>
	public void ClickHero()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            if (MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd != null)
            {
                foreach (HeroObj TargetHero in MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd.m_HeroList.Values.ToArray())
                {
                    new AddEventBtn(TargetHero.gameObject);
                }
            }
        }
        m_Box.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the same team decide button as ExitAdventureEdit.
    /// </summary>
    void ExitTeamEdit()
	{
		//退出布阵
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject t_BackBtn;
			t_BackBtn = MainScreenEx.m_MainScreenEx.m_MainScreen.m_Team.m_DecideBtn;
			new AddEventBtn(t_BackBtn);

		}
	}

	void GoMap()
	{
		//m_StageBtn 去往地图
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject t_StageBtn;
			t_StageBtn = MainScreenEx.m_MainScreenEx.m_MainScreen.m_StageBtn;
			new AddEventBtn(t_StageBtn);

		}
	}


	void OpenItemWnd()
	{
		if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
		{
			GameObject t_Item;
			t_Item = MainScreenEx.m_MainScreenEx.m_StageWnd.m_BattleItem1.gameObject;
			new AddEventBtn(t_Item);
		}
	}

    /// <summary>
    /// Wraps each item's select button and hides the box so any item can be chosen.
    /// </summary>
    public void SelectItem()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            if (MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectItemWnd != null)
            {
                foreach (ItemObj TargetItem in MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectItemWnd.m_ItemObjList.Values.ToArray())
                {
                    new AddEventBtn(TargetItem.m_SelectBtn);
                }
            }
        }
        m_Box.gameObject.SetActive(false);
    }

	void GoStage()
	{
		if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectStage != null)
			{
				new AddEventBtn(MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectStage.gameObject);
			}
		}
	}


    /// <summary>
    /// Besides wrapping every friend hero, this step removes all small tips at once, regardless of
    /// bDelSmallTip.
    /// </summary>
    public void SelectFriend()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            if (MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd != null)
            {
                foreach (HeroObj TargetHero in MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.m_HeroList.Values)
                {
                    new AddEventBtn(TargetHero.gameObject);
                }
            }
        }      
        m_Box.gameObject.SetActive(false);
        foreach (SmallTip t_sptemp in m_SmallTip)
        {
            t_sptemp.gameObject.SetActive(false);
            DestroyImmediate(t_sptemp.gameObject);
        }
        m_SmallTip.Clear();
    }
	/// <summary>
	/// Depends on the friend window being open, like SelectFriend.
	/// </summary>
	void GoBattle()
	{
		if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd != null)
			{
				new AddEventBtn(MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.m_GoBattleBtn);
			}
		}
	}

	void GetGodLvUpBtn()
	{
		if (MainScreenEx.m_MainScreenEx.m_GodHouseWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodHouseWnd.m_LevelUpBtn);
		}
	}

	void GetGodDataBtn()
	{
		if (MainScreenEx.m_MainScreenEx.m_GodHouseWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodHouseWnd.m_GodDataBtn);

		}

	}

	void SelectLane()
	{
		
		if (MainScreenEx.m_MainScreenEx.m_GodHouseWnd != null)
		{
			//m_BtnObj2
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodHouseWnd.m_BtnObj2);
		}
	}

	/// <summary>
	/// Wraps the same level-up button as GetGodLvUpBtn.
	/// </summary>
	void GetLaneLvUpBtn()
	{
		
		if (MainScreenEx.m_MainScreenEx.m_GodHouseWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodHouseWnd.m_LevelUpBtn);
		}

	}

	void GetAdventureTeamOne()
	{
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject Team1;
			Team1 = MainScreenEx.m_MainScreenEx.m_MainScreen.GetAdventureTeamOne();
			new AddEventBtn(Team1);
		}

	}

	void SelectAdventureHero()
	{
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd != null)
			{
                foreach (HeroObj TargetHero in MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd.m_HeroList.Values.ToArray())
				{
					new AddEventBtn(TargetHero.gameObject);
				}
			}
		}
        m_Box.gameObject.SetActive(false);
    }

	void ExitAdventureEdit()
	{
		if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
		{
			GameObject t_BackBtn;
			t_BackBtn = MainScreenEx.m_MainScreenEx.m_MainScreen.m_Team.m_DecideBtn;
			new AddEventBtn(t_BackBtn);
		}
	}

	void GoToEquip()
	{
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_MoldWnd.m_BtnObj4);
		}
	}

	//前往装备铸造
	//装备铸造
	void CharacterGoEquip()
	{
		if (MainScreenEx.m_MainScreenEx.m_CharacterWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_CharacterWnd.m_BtnObj2);
		}
	}

	/// <summary>
	/// Uses the selection window held directly by MainScreenEx, not the one under the main screen.
	/// </summary>
	void ClickEquipHero()
	{
		if (MainScreenEx.m_MainScreenEx.m_SelectHeroWnd != null)
		{
            foreach (HeroObj TargetHero in MainScreenEx.m_MainScreenEx.m_SelectHeroWnd.m_HeroList.Values.ToArray())
			{
				new AddEventBtn(TargetHero.gameObject);
			}			
		}
        m_Box.gameObject.SetActive(false);
    }

	/// <summary>
	/// Wraps the collect button of every achievement in the quest window and hides the box.
	/// </summary>
	void GetAchievement()
	{
        if (MainScreenEx.m_MainScreenEx.m_QuestWnd != null)
        {
            foreach (Achievement TargetAchievement in MainScreenEx.m_MainScreenEx.m_QuestWnd.m_AchievementList.ToArray())
            {
                new AddEventBtn(TargetAchievement.m_AchievementObj.m_Data.m_GetBtn);
            }
        }
        m_Box.gameObject.SetActive(false);
    }

	void GoToQuest()
	{
		if (MainScreenEx.m_MainScreenEx.m_QuestWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_QuestWnd.m_QuestBtn);
		}
	}

	void SelectHeroInRankUp()
	{
		if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_SelectHeroBtn);
		}
	}

	void ClickHeroInRankUp()
	{
		if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_SelectHeroWnd != null)
			{
				foreach (HeroObj TargetHero in MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_SelectHeroWnd.m_HeroList.Values.ToArray())
				{
					new AddEventBtn(TargetHero.gameObject);
				}				
			}
		}
        m_Box.gameObject.SetActive(false);
    }

	void LevelUp()
	{
		if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_LevelUpBtn);
		}
	}
	//强化装备
	void StrengtheningEquip()
	{
		// Wraps each equipment's click button and hides the box so any piece can be chosen.
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			foreach (EquipObj TargetEquip in MainScreenEx.m_MainScreenEx.m_MoldWnd.m_EquipObjList.Values.ToArray())
			{
				new AddEventBtn(TargetEquip.m_ClickBtn);
			}
		}
        m_Box.gameObject.SetActive(false);
    }
	//确认强化
	void DecideStrengthening()
	{
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			// Reaches through the strengthening result window, which is not checked for null here.
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_MoldWnd.m_StrengtheningResultWnd.m_EventBtn);
		}
	}
	
	void MoldEquip()
	{
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_MoldWnd.m_BtnObj1);
		}
	}
    void GoToLearnSkill()
	{
		if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_BtnObj3);
		}
	}

    void UpdateSkillBtn()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_FreeUpdateBtn);
		}
    }

    void LearnSkill()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
        {
            new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_DecideLearnBtn);
        }
    }

	//潘朵拉

	void PandoraBtn()
	{
		
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_MoldWnd.m_BtnObj3);
		}

	}

	void SelectBattleItem()
	{
		
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd != null)
			{
				new AddEventBtn(MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd.m_SelectItemCollider);
			}
		}

	}

	/// <summary>
	/// Each nested window is checked in turn before the item buttons are wrapped; the box is hidden
	/// even when none exist.
	/// </summary>
	void SelectItemWnd()
	{
		if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd != null)
			{
				if (MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd.m_SelectItemWnd != null)
				{
                    foreach (ItemObj TargetItem in MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd.m_SelectItemWnd.m_ItemObjList.Values.ToArray())
					{
						new AddEventBtn(TargetItem.m_SelectBtn);
					}
				}
			}
		}
        m_Box.gameObject.SetActive(false);
    }

	void GoToRankUp()
	{
		if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_BtnObj2);
		}
	}

	void GoToRuneWnd()
	{
		if (MainScreenEx.m_MainScreenEx.m_GodDoorWnd != null)
		{
			new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_FindRuneBtn.gameObject);
		}
	}

	void GoToFindRuneWnd()
	{
		if (MainScreenEx.m_MainScreenEx.m_GodDoorWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd != null)
			{
				new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_Main_FindTabBtn);
			}
		}
	}

	/// <summary>
	/// Needs both the god door window and its rune finding window to exist.
	/// </summary>
	void FindRune()
	{
		if (MainScreenEx.m_MainScreenEx.m_GodDoorWnd != null)
		{
			if (MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd != null)
			{
				new AddEventBtn(MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_FindRune);
			}
		}
	}
}
