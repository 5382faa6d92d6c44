/*
 * Runs the activity stage picker. UpdateData rebuilds the row of activity buttons that are open at
 * the current server-adjusted time, then calls SetStage to fill the stage row for one button.
 * After that it selects the requested stage, or else the first one. ObjShow(true) runs Init and
 * then UpdateData. The inherited field m_bFirstSetStage lets SetStage skip auto-selecting a stage
 * while it is still set. Both rows are destroyed and rebuilt on each refresh, and their left/right
 * arrow tags appear once the rows pass a fixed size.
 */
using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class ActivityStageWnd : StageWnd
{
  public ActivityStageWnd():base()
  {
  }

  /// <summary>
  /// Rebuilds the stage row for the button on obj. It returns early if the first listed stage
  /// already belongs to that button, so clicking the current button again changes nothing. Stages
  /// are placed 237.6 apart starting at x = -356.4, so the third stage (Count 2) lands at -356.4 +
  /// 475.2 = 118.8.
  /// </summary>
  public override void SetStage(GameObject obj)
  {
    BtnObj aBtn = obj.GetComponent<BtnObj>();
    if (m_StageList.Count > 0)
    {
      if (m_StageList[0].m_StageObj.m_StageData.uStageBtnID == aBtn.m_BtnData.id)
      {
        return;
      }
    }
    if(m_StageList != null)
    {
      foreach (Stage stage in m_StageList)
      {
        GameObject.DestroyImmediate(stage.m_StageObj.gameObject);
      }
      m_StageList.Clear();
    }

    foreach (uint stageId in aBtn.m_BtnData.StageIDList)
    {
      Stage stage = new Stage(m_StageArea,
        new Vector3(-356.4f + (237.6f) * m_StageList.Count, -55, -3), _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(stageId), base.gameObject, OpenSelectFriendWnd, ClickStage);
      // Activity stages are shown without their star object.
      stage.m_StageObj.m_Star.SetActive(false);
        m_StageList.Add(stage);
    }
    // Any running SpringPanel is stopped so it cannot tween the panel away after its clip range
    // and position are reset to the first page.
    SpringPanel sping = m_StageArea.transform.parent.GetComponent<SpringPanel>();
    if (sping != null)
    {
      sping.enabled = false;
    }
    m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(-118.8f, -60f, 1180, 240);
    m_StageArea.transform.parent.position = new Vector3(0, 0, 0);
    // While m_bFirstSetStage is set, this call only clears it and selects no stage; every later
    // call selects the first stage of the new row.
    if (!m_bFirstSetStage)
    {
      m_StageList[0].m_StageObj.SelectAndGoBattle(base.gameObject);
    }
    else
    {
      m_bFirstSetStage = false;
    }
    // The scroll arrow tags show only when there are five or more stages.
    if (m_StageList.Count < 5)
    {
      m_StageTag_Left.SetActive(false);
      m_StageTag_Right.SetActive(false);
    }
    else
    {
      m_StageTag_Left.SetActive(true);
      m_StageTag_Right.SetActive(true);
    }
  }

  /// <summary>
  /// Showing the window runs Init before UpdateData. Hiding only deactivates the window and clears
  /// m_bShow.
  /// </summary>
  public void ObjShow(bool bShow, UInt32 uStageID = 0)
  {
    if (bShow)
    {
      base.gameObject.SetActive(true);
      m_bShow = true;
      Init();
      UpdateData(uStageID);
    }
    else
    {
      base.gameObject.SetActive(false);
      m_bShow = false;
    }
  }

  public void UpdateData(UInt32 uStageID = 0)
  {
    UpdateFlag();
    if(m_BtnList != null)
    {
      foreach (StageBtn btnObj in m_BtnList)
      {
        GameObject.DestroyImmediate(btnObj.m_BtnObj.gameObject);
      }
      m_BtnList.Clear();
    }

    // The current time is the local clock plus lServerTime, added as ticks. That time decides
    // which activity buttons CheakActMap reports as open.
    DateTime now = new DateTime(DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);
    foreach(_STAGEBTN_ btnData in _STAGEBTN_.ActivityStageBtnList)
    {
      if(TransData.CheakActMap(btnData.id, GData.PlayerParams.m_ActMapData, now))
      {
          // Buttons are spaced 192.5 apart from x = -385, so the sixth (Count 5) sits at -385 +
          // 962.5 = 577.5.
          m_BtnList.Add(new StageBtn(m_BtnArea,
            new Vector3(-385 + (192.5f) * m_BtnList.Count, -264, 0), base.gameObject, btnData, Click));
      }
    }

    // Before the stages are rebuilt, the old stage selection, reward tween, sub-windows and team
    // panel are reset.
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


    // The first button that still has a game object supplies the default stage row.
    foreach (StageBtn btn in m_BtnList)
    {
      if (btn.m_BtnObj.gameObject != null)
      {
        SetStage(btn.m_BtnObj.gameObject);
        break;
      }
    }

    // A requested stage whose button is not among the open buttons falls back to 0, so the default
    // branch handles it.
    if (uStageID != 0 && m_BtnList.Find(delegate(StageBtn r)
      {
        return r.m_BtnObj.m_BtnData.id == _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID).uStageBtnID;
      }) == null)
    {
      uStageID = 0;
    }

    if (uStageID != 0)
    {
      StageObj stage = null;
      if (m_StageList != null)
      {
        if (m_StageList.Count > 0)
        {
          if (m_StageList[0].m_StageObj != null)
          {
            // A stage whose button is not open was turned into the default selection above, so
            // this Find always matches an open button.
            SetStage(m_BtnList.Find(delegate(StageBtn r)
            {
              return r.m_BtnObj.m_BtnData.id == _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID).uStageBtnID;
            }).m_BtnObj.gameObject);

            stage = m_StageList.Find(delegate(Stage r)
            {
              return r.m_StageObj.m_StageData.id == uStageID;
            }).m_StageObj;

            // The panel only scrolls when the stage area holds more children than fit on one page.
            // mapPos is the offset of the chosen stage from the first slot at (-356.4, -55, -21).
            // The clip range moves by +mapPos while the panel moves by -mapPos, so the stage is
            // brought into the visible window before Recenter snaps to it.
            if (m_StageArea.transform.childCount > m_StageArea.transform.parent.GetComponent<UIDraggablePanelSp>().m_nOnePageMaxObjNum)
            {
              Vector3 mapPos = stage.transform.position - new Vector3(-356.4f, -55, -21);
              SpringPanel sping1 = m_StageArea.transform.parent.GetComponent<SpringPanel>();
              if (sping1 != null)
              {
                sping1.enabled = false;
              }
              m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange += new Vector4(mapPos.x, mapPos.y, mapPos.z, 0);
              m_StageArea.transform.parent.position -= mapPos;
              m_StageArea.GetComponent<UICenterOnChildEx>().Recenter();
            }
            stage.SelectAndGoBattle(stage.gameObject);
          }
        }
      }
    }
    else
    {
      // With no requested stage, the first stage of the default row is scrolled to and selected.
      if (m_StageList != null)
      {
        if (m_StageList.Count > 0)
        {
          if (m_StageList[0].m_StageObj != null)
          {
            StageObj stage = m_StageList[0].m_StageObj;

            if (m_StageArea.transform.childCount > m_StageArea.transform.parent.GetComponent<UIDraggablePanelSp>().m_nOnePageMaxObjNum)
            {
              Vector3 mapPos = stage.transform.position - new Vector3(-356.4f, -55, -21);
              SpringPanel sping = m_StageArea.transform.parent.GetComponent<SpringPanel>();
              if (sping != null)
              {
                sping.enabled = false;
              }
              m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange += new Vector4(mapPos.x, mapPos.y, mapPos.z, 0);
              m_StageArea.transform.parent.position -= mapPos;
              m_StageArea.GetComponent<UICenterOnChildEx>().Recenter();
            }
            stage.SelectAndGoBattle(stage.gameObject);
          }
        }
      }
    }

    // The button row arrows show only with six or more buttons.
    if (m_BtnList.Count < 6)
    {
      m_BtnTag_Left.SetActive(false);
      m_BtnTag_Right.SetActive(false);
    }
    else
    {
      m_BtnTag_Left.SetActive(true);
      m_BtnTag_Right.SetActive(true);
    }
    UpdateUIData();

    m_RewardTip.SetActive(false);
    m_ItemTip.SetActive(false);
  }

  /// <summary>
  /// If bit 0x0008 of the player flag is set, a packet is posted asking the server to clear it, and
  /// the local copy is cleared through TransData.DelFlag.
  /// </summary>
  void UpdateFlag()
  {
    if( (GData.PlayerParams.m_SelfData.uFlag & 0x0008) != 0)
    {
      NetworkTask.PostPacket(
        new C2M_ModifyFlag()
        {
          del = 0x0008,
          add = 0,
          login_id = GData.m_lLoginID
        });

      TransData.DelFlag(0x0008, ref GData.PlayerParams.m_SelfData.uFlag);
    }
  }
}
