/*
 * Shows one piece of equipment with its level, bonus stat, quality, rank stars and the gold cost
 * of strengthening it, and sends the strengthen request when the event button is clicked.
 * SetDataForOnlyOne fills the single-state labels. SetDataForCompare first copies those labels
 * into the before labels and then writes the new values, so calling SetDataForOnlyOne with the old
 * record and then SetDataForCompare with the updated one gives a before and after pair. Send
 * checks the level cap and the displayed cost before posting C2M_Strengthening. ObjShow sets or
 * toggles visibility and runs one-time setup.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using System;
using System.Collections.Generic;
using UnityEngine;

public class StrengtheningResultWnd : MonoBehaviour
{
    public GameObject m_TitleIcon;
    public DB_ITEM_DATA m_EquipData;
    public GameObject m_EventBtn;
    public UILabel m_EquipName;
    public UILabel m_Lv;
    public UILabel m_Add;
    public UILabel m_LvBefor;
    public UILabel m_AddBefor;
    public UILabel m_LvOnlyOne;
    public UILabel m_AddOnlyOne;
    public GameObject m_ShortComment;
    public GameObject m_LongComment;
    public UILabel m_Quality;
    public UILabel m_Need;
    public UISprite m_EquipRankBox;
    public UISprite m_ItemIcon;
    public List<UISprite> m_EquipStar = new List<UISprite>();
    public List<Color32> m_QualityColor = new List<Color32>();
    /// <summary>
    /// Set once Init has run, so the version-specific title sprite is applied only on the first
    /// show.
    /// </summary>
    private bool m_bInit;
    /// <summary>
    /// Tracks visibility for the parameterless ObjShow toggle and is set together with SetActive in
    /// ObjShow(bool).
    /// </summary>
    private bool m_bShow;

    private void Start()
    {
        // Send is attached with +=. Start runs once per component, so the handler is added a
        // single time.
        UIEventListener.Get(this.m_EventBtn).onClick += new UIEventListener.VoidDelegate(this.Send);
    }

    private void Update()
    {
    }

    public void ObjShow()
    {
        this.ObjShow(!this.m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            base.gameObject.SetActive(true);
            this.m_bShow = true;
            // Init runs before UpdateData so that one-time setup is in place before the per-show
            // refresh.
            this.Init();
            this.UpdateData();
        }
        else
        {
            base.gameObject.SetActive(false);
            this.m_bShow = false;
        }
    }

    private void Init()
    {
        if (this.m_bInit)
        {
            return;
        }
        // Only the JP and JP_TEST versions swap the title sprite to the JP atlas. Other versions
        // keep the prefab's sprite.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            this.m_TitleIcon.GetComponent<UISprite>().SetIconEx("StrengtheningTitle", "atlas2jp_ui", "OOMDATA/ALLINONE/");
        }
        this.m_bInit = true;
    }

    private void UpdateData()
    {
    }

    private void Send(GameObject Obj)
    {
        // Refuses when the equipment level is already at least twice the player's level. A level
        // 10 player can strengthen up to equipment level 19, and at level 20 string 3535 is shown
        // instead.
        if ((long)((ulong)this.m_EquipData.uLv) >= GData.PlayerParams.m_SelfData.cLevel * 2L)
        {
            new global::Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(3535u), null, null, string.Empty, string.Empty);
            return;
        }
        // Gold check uses the cost shown in m_Need. The server packet is sent only when the player
        // holds at least this much gold.
        int num = (int)Math.Round((float)((ulong)this.m_EquipData.uLv) * 10f * Math.Pow((double)((float)((ulong)this.m_EquipData.uLv)), 1.25) * (_GAMEDATA_<uint, _ITEMOOM_>.GetData(this.m_EquipData.uItemID).cRank * 10f));
        // Worked cost: level 16 at rank 2 gives 16 × 10 × 32 (16^1.25) × 20 = 102400 gold. A
        // shortfall shows string 130.
        if (num > GData.PlayerParams.m_SelfData.nGold)
        {
            new global::Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(130u), null, null, string.Empty, string.Empty);
            return;
        }
        // Sends only the equipment's unique ID and the login ID. Nothing in this method waits for
        // or applies the reply.
        NetworkTask.PostPacket(new C2M_Strengthening
        {
            lEquipUID = this.m_EquipData.lUniqID,
            login_id = GData.m_lLoginID
        });
    }

    /// <summary>
    /// The record is stored even when it is null; the method then returns and every label stays as
    /// it was.
    /// </summary>
    public void SetDataForCompare(DB_ITEM_DATA Data)
    {
        this.m_EquipData = Data;
        if (this.m_EquipData == null)
        {
            return;
        }
        _ITEMOOM_ data = _GAMEDATA_<uint, _ITEMOOM_>.GetData(this.m_EquipData.uItemID);
        _MOLD_ data2 = _GAMEDATA_<uint, _MOLD_>.GetData(data.uMoldID);
        this.m_EquipName.text = data.pName;
        // The level shown by the previous call becomes the before text. The new level then
        // replaces both m_Lv and m_LvOnlyOne, so the next comparison starts from this one.
        this.m_LvBefor.text = this.m_LvOnlyOne.text;
        this.m_Lv.text = "LV." + this.m_EquipData.uLv.ToString();
        this.m_LvOnlyOne.text = this.m_Lv.text;
        // The sprite name is ItemBox followed by the RANK enum name of the item's rank, so each
        // rank needs a matching sprite.
        this.m_EquipRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)data.cRank;
        // Uses the same formula as Send, rounded to a whole number. For example, level 1 at rank 1
        // gives 1 × 10 × 1 × 10 = 100.
        int num = (int)Math.Round((float)((ulong)this.m_EquipData.uLv) * 10f * Math.Pow((double)((float)((ulong)this.m_EquipData.uLv)), 1.25) * (_GAMEDATA_<uint, _ITEMOOM_>.GetData(this.m_EquipData.uItemID).cRank * 10f));
        this.m_ItemIcon.SetIconEx(data.pIconID, "itemicon", "OOMDATA/ICON/");
        this.m_Need.text = num.ToString();
        // The six star slots sit 20 units apart, shifted by (6 − rank) × 10 so the visible stars
        // stay centred. Rank 3 puts stars at −20, 0 and 20 and hides the other three. m_EquipStar
        // needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            this.m_EquipStar[i].transform.localPosition = new Vector3((float)(-50 + 20 * i), -60f, -3f) + new Vector3((float)((6 - data.cRank) * 10), 0f, 0f);
            if (i < (int)data.cRank)
            {
                this.m_EquipStar[i].gameObject.SetActive(true);
            }
            else
            {
                this.m_EquipStar[i].gameObject.SetActive(false);
            }
        }
        // Same before and after hand-off as the level: the previous bonus text becomes the before
        // text.
        this.m_AddBefor.text = this.m_AddOnlyOne.text;
        // Only ATK, DEF and HP write a bonus. Any other add type leaves m_Add with its earlier
        // text, which is then copied into m_AddOnlyOne.
        switch (data2.cAddType)
        {
            case _MOLD_.AddType.ATK:
                this.m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2503u).pString + " + " + data2.GetAtk((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
            case _MOLD_.AddType.DEF:
                this.m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2504u).pString + " + " + data2.GetDEF((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
            case _MOLD_.AddType.HP:
                this.m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2505u).pString + " + " + data2.GetHP((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
        }
        this.m_AddOnlyOne.text = this.m_Add.text;
        // Mold levels 1 to 4 map to strings 111 to 114. Any other value keeps the old quality
        // text.
        switch (this.m_EquipData.cMoldLv)
        {
            case 1:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(111u).pString;
                break;
            case 2:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(112u).pString;
                break;
            case 3:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(113u).pString;
                break;
            case 4:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(114u).pString;
                break;
        }
        // cMoldLv is a one-based index into m_QualityColor, so level 1 takes the first colour and
        // level 4 the fourth. The list needs an entry for each level used.
        this.m_Quality.color = this.m_QualityColor[(int)(this.m_EquipData.cMoldLv - 1)];
        // The compare view shows the long comment and hides the short one; SetDataForOnlyOne does
        // the opposite.
        this.m_ShortComment.SetActive(false);
        this.m_LongComment.SetActive(true);
    }

    /// <summary>
    /// Writes only the single-state labels and leaves the before and after labels untouched, which
    /// makes this call the baseline for a later SetDataForCompare.
    /// </summary>
    public void SetDataForOnlyOne(DB_ITEM_DATA Data)
    {
        this.m_EquipData = Data;
        if (this.m_EquipData == null)
        {
            return;
        }
        _ITEMOOM_ data = _GAMEDATA_<uint, _ITEMOOM_>.GetData(this.m_EquipData.uItemID);
        _MOLD_ data2 = _GAMEDATA_<uint, _MOLD_>.GetData(data.uMoldID);
        this.m_EquipName.text = data.pName;
        this.m_LvOnlyOne.text = "LV." + this.m_EquipData.uLv.ToString();
        this.m_EquipRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)data.cRank;
        this.m_ItemIcon.SetIconEx(data.pIconID, "itemicon", "OOMDATA/ICON/");
        int num = (int)Math.Round((float)((ulong)this.m_EquipData.uLv) * 10f * Math.Pow((double)((float)((ulong)this.m_EquipData.uLv)), 1.25) * (_GAMEDATA_<uint, _ITEMOOM_>.GetData(this.m_EquipData.uItemID).cRank * 10f));
        this.m_Need.text = num.ToString();
        for (int i = 0; i < 6; i++)
        {
            // Same centred star layout as in SetDataForCompare.
            this.m_EquipStar[i].transform.localPosition = new Vector3((float)(-50 + 20 * i), -60f, -3f) + new Vector3((float)((6 - data.cRank) * 10), 0f, 0f);
            if (i < (int)data.cRank)
            {
                this.m_EquipStar[i].gameObject.SetActive(true);
            }
            else
            {
                this.m_EquipStar[i].gameObject.SetActive(false);
            }
        }
        // Here the bonus goes straight into m_AddOnlyOne. An unmatched add type leaves that label
        // unchanged.
        switch (data2.cAddType)
        {
            case _MOLD_.AddType.ATK:
                this.m_AddOnlyOne.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2503u).pString + " + " + data2.GetAtk((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
            case _MOLD_.AddType.DEF:
                this.m_AddOnlyOne.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2504u).pString + " + " + data2.GetDEF((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
            case _MOLD_.AddType.HP:
                this.m_AddOnlyOne.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2505u).pString + " + " + data2.GetHP((int)this.m_EquipData.uLv, this.m_EquipData.GrowUpValue, this.m_EquipData.uStartValue);
                break;
        }
        switch (this.m_EquipData.cMoldLv)
        {
            case 1:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(111u).pString;
                break;
            case 2:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(112u).pString;
                break;
            case 3:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(113u).pString;
                break;
            case 4:
                this.m_Quality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(114u).pString;
                break;
        }
        this.m_Quality.color = this.m_QualityColor[(int)(this.m_EquipData.cMoldLv - 1)];
        this.m_ShortComment.SetActive(true);
        this.m_LongComment.SetActive(false);
    }
}
