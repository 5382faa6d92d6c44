/*
 * Shows a hero's story chapter: a row of story buttons, each of which fills a scrolling strip with
 * stage objects built from stage table data. UpdateData rebuilds the buttons for one hero and
 * resets the team, item and reward areas. It then loads the first button's stages through
 * SetStage, scrolls to the first stage and selects it. ObjShow runs the inherited Init before
 * UpdateData. The hero ID kept by UpdateData is read back by ReturnBtn and OpenSelectFriendWnd, so
 * those depend on UpdateData having run.
 */
using UnityEngine;
using FY;
using TELRELIN.GameData;

public class HeroStoryStageWnd : StageWnd
{
    /// <summary>
    /// Hero whose story is on screen; it is set only by UpdateData, and only with a non-zero ID.
    /// </summary>
    uint m_uHeroID;
    

    public HeroStoryStageWnd()
    {
	
    }

    public override void SetStage(GameObject obj)
    {
        BtnObj Btn = obj.GetComponent<BtnObj>();

        // If the strip already holds this button's stages (judged by the first stage's button ID),
        // nothing is rebuilt, so a repeated click keeps the current stages and scroll position.
        if (m_StageList.Count > 0 && m_StageList[0].m_StageObj.m_StageData.uStageBtnID == Btn.m_BtnData.id)
        {
            return;
        }

        foreach (Stage m_Stage in m_StageList)
        {
            DestroyImmediate(m_Stage.m_StageObj.gameObject);
        }
        m_StageList.Clear();

        // Stages sit 237.6 units apart starting at x = -356.4, so the third stage (index 2) lands
        // at -356.4 + 475.2 = 118.8.
        foreach (uint uStageID in Btn.m_BtnData.StageIDList)
        {
            Stage m_Stage = new Stage(m_StageArea, new Vector3(-356.4F + (m_StageList.Count * 237.6F), -55F, -20F), TELRELIN.GameData._GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID), this.gameObject, OpenSelectFriendWnd, ClickStage);

            m_Stage.m_StageObj.m_Star.SetActive(false);

            m_StageList.Add(m_Stage);
        }

		// The spring tween is turned off first so it cannot pull the panel back while the clip
		// range and parent position are reset to the strip's starting view.
		SpringPanel panel = m_StageArea.transform.parent.GetComponent <SpringPanel>();
		if(panel != null)
		{
			panel.enabled = false;
		}
		m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(-118.8F, -60, 1180F, 240F);
		m_StageArea.transform.parent.position = new Vector3(0F, 0F, 0F);
    }

    public void UpdateData(uint uHeroID, uint uStageID = 0)
    {
        // A zero hero ID has no story buttons, so the main screen opens instead.
        if (uHeroID == 0)
        {
            MainScreenEx.m_MainScreenEx.OpenMainScreen();
            return;
        }
        m_uHeroID = uHeroID;

        foreach (StageBtn m_Btn in m_BtnList)
        {
            DestroyImmediate(m_Btn.m_BtnObj.gameObject);
        }
        m_BtnList.Clear();

        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID);

        foreach (uint uStageBtnID in HeroData.uHeroStoryID)
        {
            _STAGEBTN_ StageBtnData = _GAMEDATA_<uint, _STAGEBTN_>.GetData(uStageBtnID);
			// Buttons are spaced 192.5 units apart from x = -385; for example, the fifth lands at
			// -385 + 770 = 385.
			m_BtnList.Add(new StageBtn(m_BtnArea, new Vector3(-385F + (m_BtnList.Count * 192.5F), -264F, -20F), this.gameObject, StageBtnData, Click));
        }

        if (m_SelectStage != null)
        {
            m_SelectStage.CancelSelect();
        }

        SetBattleTeam();
        SetBattleItemData();

        m_TweenRewardArea.enabled = false;
        m_TweenRewardArea.transform.localPosition = m_TweenRewardArea.from;
        m_SelectFriendWnd.ObjShow(false);
        m_SelectItemWnd.ObjShow(false);
		m_Team.gameObject.SetActive(false);
		bOpenTeam = false;

		// Only the first button with a live game object is loaded, and the break stops the loop
		// there.
		foreach(StageBtn Btn in m_BtnList)
		{
			if(Btn.m_BtnObj.gameObject != null)
			{
				SetStage(Btn.m_BtnObj.gameObject);
				break;
			}
		}

		if(m_StageList != null && m_StageList.Count > 0 && m_StageList[0].m_StageObj != null)
		{
			StageObj m_StageObj = m_StageList[0].m_StageObj;

			// Offset is how far the first stage sits from its starting spot. Shifting the clip
			// range by it and the parent by its negative scrolls that stage into view before it is
			// recentred and selected.
			Vector3 Offset = m_StageObj.transform.position - new Vector3(-356.4F, -55F, -21F);

			SpringPanel panel = m_StageArea.transform.parent.GetComponent <SpringPanel>();
			if(panel != null)
			{
				panel.enabled = false;
			}
			m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange += new Vector4(Offset.x, Offset.y, Offset.z, 0);
			m_StageArea.transform.parent.position -= Offset;

            m_StageArea.GetComponent<UICenterOnChildEx>().Recenter();
            m_StageObj.SelectAndGoBattle(m_StageObj.gameObject);
		}

        UpdateUIData();

        m_RewardTip.SetActive(false);
        m_ItemTip.SetActive(false);
    }

    public void ObjShow(bool bShow, uint uHeroID, uint uStageID = 0)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData(uHeroID, uStageID);
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    public override void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenCharacterWnd();
        if (MainScreenEx.m_MainScreenEx.m_CharacterWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_CharacterWnd.SetData(GData.PlayerParams.m_HeroDatas[m_uHeroID]);
        }
    }

    public override void OpenSelectFriendWnd(StageObj Obj)
    {
		// A daily limit of zero means no limit, so friend selection opens at once and the hero ID
		// is recorded for the battle.
		if(Obj.m_StageData.nDailyLimit == 0)
        {
            m_SelectFriendWnd.ObjShow(true);
            m_SelectFriendWnd.SetStageIDAndInviteMaxNum(Obj.m_StageData);
            GData.PlayerParams.m_uHeroStageID = m_uHeroID;
            return;
        }

		if (GData.PlayerParams.GetStageBattleNum(Obj.m_StageData.id) >= Obj.m_StageData.nDailyLimit)
        {
			// At the limit, a stage record of type 1 or 2 returns with no prompt. Otherwise a
			// yes/no tip built from string 142 with shop item 4's price and name offers
			// BuyStageBattleTimes.
			if (GData.PlayerParams.m_StageDatas.ContainsKey(Obj.m_StageData.id))
			{
				if (GData.PlayerParams.m_StageDatas[Obj.m_StageData.id].cType == 1 || GData.PlayerParams.m_StageDatas[Obj.m_StageData.id].cType == 2)
				{
					return;
				}
			}
			string str = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(142).pString, _GAMEDATA_<uint, _SHOP_>.GetData(4).uPrice, _GAMEDATA_<uint, _STRINGDATA_>.GetData(117).pString + _GAMEDATA_<uint, _SHOP_>.GetData(4).pName);
			new Tip(TipWnd.TipType.CHOOSE, str, new TipWnd.YesDo(BuyStageBattleTimes), null, string.Empty, string.Empty);
			return;
		}

        m_SelectFriendWnd.ObjShow(true);
        m_SelectFriendWnd.SetStageIDAndInviteMaxNum(Obj.m_StageData);
        GData.PlayerParams.m_uHeroStageID = m_uHeroID;
    }
}
