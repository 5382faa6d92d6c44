/*
 * Shows the player's equipment of one bonus type as a horizontal strip of slots, four per page.
 * SetEquip clears the old slots and starts LoadEquip, which creates one EquipObj per matching item
 * each frame, pads the last page with empty slots and then lets the UIGrid lay them out. The page
 * methods slide m_EquipList by one page over 0.2 seconds, and bIsChang keeps slides from
 * overlapping. ObjShow shows or hides the window, running Init once and resetting to page 1 on
 * every show. A click on a slot is passed on to m_OnClickEquipObjCallback.
 */
using UnityEngine;
using System.Collections;
using FY;
using TELRELIN.GameData;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// 武将服装界面
/// </summary>
public class EquipWnd : MonoBehaviour
{
    public GameObject m_ReturnBtn;                      // 返回按钮
    public GameObject m_EquipList;
    public UILabel m_PageNum;

    // 自己的委托
    public delegate void OnClickEquipObjCallback(DB_ITEM_DATA itemDBData);
    public OnClickEquipObjCallback m_OnClickEquipObjCallback;

    // 普通变量
    private bool m_bInit;
    private bool m_bShow;
    /// <summary>
    /// The current page is 1-based, and each page holds four entries.
    /// </summary>
    private int nPageNow = 1;
    private int nPageTotal;
    /// <summary>
    /// True while a slide animation runs. Page clicks are ignored until it clears.
    /// </summary>
    private bool bIsChang;
    List<EquipObj> m_EquipObjList = new List<EquipObj>();
    public void UpdateUIData()
    {
        ;
    }
    void Start()
    {
        ;
    }

    void Update()
    {
        ;
    }

    /// <summary>
    /// 显示界面物体
    /// </summary>
    public void ObjShow()
    {
        // Toggles the window: it hides if shown and shows otherwise.
        ObjShow(!m_bShow);
    }

    /// <summary>
    /// 显示界面物体
    /// </summary>
    public void ObjShow(bool bShow)
    {
        // 确定显示状态改变后再进行相关处理
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;

            // 改变时.执行一次界面初始化
            Init();

            // 更新数据
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    /// <summary>
    /// 界面初始化执行一次
    /// </summary>
    void Init()
    {
        if (m_bInit)
        {
            return;
        }
        Debug.Log("EquipWnd init");
        // 搜索变量       
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST)
        {
            Debug.Log("EquipWnd init");
            // Japanese builds use a different return button sprite, with its own position and
            // scale.
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -50);
            m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1);
        }

        m_bInit = true;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    void UpdateData()
    {
        UpdateUIData();
        bIsChang = false;
        // Each show puts the strip back at its first-page position and on page 1.
        m_EquipList.transform.localPosition = new Vector3(- 360, 40, -5);
        nPageNow = 1;
    }
    /// <summary>
    /// 点击换页
    /// </summary>
    void ChangePageRight()
    {
        if (!bIsChang)
        {
            if (nPageNow < nPageTotal) {
                // The flag is set before the coroutine starts, so a second click cannot start an
                // overlapping slide.
                bIsChang = true;
                StartCoroutine(OnChangePageToRight());
            }
        }
    }

    /// <summary>
    /// 点击换页
    /// </summary>
    void ChangePageLeft()
    {
        if (!bIsChang)
        {
            if (nPageNow > 1)
            {
                bIsChang = true;
                StartCoroutine(OnChangePageToLeft());
            }
        }
    }

    /// <summary>
    /// 换页
    /// </summary>
    IEnumerator OnChangePageToRight() 
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        // 960 is one page: four entries placed 240 apart.
        float fAdd = 960;
        Vector3 NowPos = m_EquipList.transform.localPosition;
        while(Time.time - fStartTime < fEffectTime)
        {
            // Movement is linear in time. At 0.1 s the factor is 0.5 and the strip has moved 480.
            // The loop stops before the factor reaches 1, so the line after it snaps to the exact
            // end.
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_EquipList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        m_EquipList.transform.localPosition = NowPos - new Vector3(fAdd, 0, 0);
        
        bIsChang = false;
        // The page number and its label change only after the slide ends.
        nPageNow ++;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
    }

    /// <summary>
    /// 换页
    /// </summary>
    IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960;
        Vector3 NowPos = m_EquipList.transform.localPosition;
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_EquipList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        m_EquipList.transform.localPosition = NowPos + new Vector3(fAdd, 0, 0);

        bIsChang = false;
        nPageNow--;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    void ReturnBtn()
    {
        ObjShow(false);
    }

    /// <summary>
    /// 设置列表
    /// </summary>
    public void SetEquip(_MOLD_.AddType Type)
    {
        // Stopping coroutines halts any load still running, so it cannot add slots to the new
        // list. The old slots are destroyed at once.
        StopAllCoroutines();
        foreach (EquipObj Obj in m_EquipObjList)
        {
            GameObject.DestroyImmediate(Obj.gameObject);
        }
        m_EquipObjList.Clear();
        nPageNow = 1;

        StartCoroutine(LoadEquip(Type));
    }

    /// <summary>
    /// 加载
    /// </summary>
    IEnumerator LoadEquip(_MOLD_.AddType Type)
    {
        foreach (KeyValuePair<long, uint> EquipData in GData.PlayerParams.m_EquipDatas)
        {
            DB_ITEM_DATA Data;
            // An equipped ID with no matching item ends the whole load, so neither padding nor
            // grid repositioning happens.
            if (!GData.PlayerParams.m_ItemDatas.TryGetValue(EquipData.Key, out Data))
            {
                yield break;
            }

            if (_GAMEDATA_<uint, _MOLD_>.GetData(_GAMEDATA_<uint, _ITEMOOM_>.GetData(Data.uItemID).uMoldID).cAddType != Type)
            {
                continue;
            }

            EquipObj EquipObj = GData.dataLoadManager.LoadObject("EquipObj", "OOMGUI/EquipWnd/").GetComponent<EquipObj>();
            EquipObj.gameObject.transform.parent = m_EquipList.transform;
            EquipObj.gameObject.transform.localPosition = new Vector3(240 * m_EquipObjList.Count, 0, 0);
            EquipObj.m_ItemData = Data;
            // The name joins a sort number from the item ID with 10 minus the grade, so a higher
            // grade gives a smaller suffix. For example, grade 4 gives -6.
            EquipObj.name = UIGridSp.GetSortNum((int)Data.uItemID) + "-" + (10 - Data.cMoldLv);
            EquipObj.SetData();
            EquipObj.SetEquipToHeroBtn();
            EquipObj.m_OnClickBtnCallback = OnClickEquipObj;
            m_EquipObjList.Add(EquipObj);
            // The page count is integer division rounded up: 4 entries give 1 page and 5 give 2.
            nPageTotal = (m_EquipObjList.Count - 1) / 4 + 1;
            m_PageNum.text = nPageNow + " / " + nPageTotal;

            // Slots are created one per frame.
            yield return new WaitForEndOfFrame();
        }
        // Pads the last page with empty slots. Five entries give nAdd 1 and three placeholders,
        // reaching 8. No entries give four placeholders, one empty page. A multiple of four adds
        // none.
        if (m_EquipObjList.Count % 4 != 0 || m_EquipObjList.Count == 0)
        {
            int nAdd = m_EquipObjList.Count % 4;
            for (int i = 4; i > nAdd; i--)
            {
                EquipObj EquipObj = GData.dataLoadManager.LoadObject("EquipObj", "OOMGUI/EquipWnd/").GetComponent<EquipObj>();
                EquipObj.gameObject.transform.parent = m_EquipList.transform;
                EquipObj.gameObject.transform.localPosition = new Vector3(240 * m_EquipObjList.Count, 0, 0);
                EquipObj.m_ItemData = null;
                EquipObj.name = 999999999.ToString();
                NGUITools.SetActive(EquipObj.gameObject, true);
                EquipObj.SetEmpty();
                m_EquipObjList.Add(EquipObj);
                nPageTotal = (m_EquipObjList.Count - 1) / 4 + 1;
                m_PageNum.text = nPageNow + " / " + nPageTotal;

                yield return new WaitForEndOfFrame();
            }
        }
        // UIGrid recomputes the child positions after all slots exist.
        m_EquipList.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// 点击戴上按钮
    /// </summary>
    void OnClickEquipObj(DB_ITEM_DATA itemDBData)
    {
        // m_OnClickEquipObjCallback must be assigned. The item chosen in a slot is handed straight
        // on.
        m_OnClickEquipObjCallback(itemDBData);
    }
}
