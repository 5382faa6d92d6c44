/*
 * Runs a collection window for browsing units by category. ObjShow shows or hides the window, and
 * each time it shows, the window goes back to the category picker. A category click calls
 * UpdateList, which destroys the current entries, switches to the list view, picks the matching id
 * list from _GROUPS_ and shows a loading overlay. The SetList coroutine then builds one entry per
 * id, one per frame, and closes the overlay when it is done. m_HeroListObj holds the live entries
 * that UpdateList, SetList and UpdateTargetObj all work on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;

public class HeroCollWnd : MonoBehaviour
{
    public GameObject m_HeroCollParent;                                             //列表父节点
    public GameObject m_SelectType;                                                 //选择类型
    public GameObject m_Soilder;                                                    //士兵按钮
    public GameObject m_SmallMonster;                                               //小型怪兽按钮
    public GameObject m_MidMonster;                                                 //中型怪兽按钮
    public GameObject m_BigMonster;                                                 //大型怪兽按钮
    public GameObject m_Hero;                                                       //英雄按钮
    public GameObject m_HeroList;                                                   //图鉴单位列表
    public UIDraggablePanelSp m_HeroCollDragPanel;                                  //图鉴Panel
    public UIGridSp m_HeroGrid;                                                     //单位Grid
    public UIPanel m_HeroCollPanel;                                                 //图鉴面板
    public HeroCollInfo m_HeroCollInfo;                                             //图鉴单位信息
    public HeroCollPicObj m_TargetObj;                                              //选中的图鉴

    public List<HeroCollObj> m_HeroListObj = new List<HeroCollObj>();               //图鉴对象列表

    /// <summary>
    /// Tracks visibility for the parameterless ObjShow toggle and is kept in step by ObjShow(bool).
    /// </summary>
    private bool m_bShow;                                                           //是否显示
	
    void Start()
    {
	
	}
	
	void Update()
	{
	
	}
    
    /// <summary>
    /// 显示图鉴信息界面
    /// </summary>
    public void ObjShow()
    {
        // Passes the inverse of the flag, so the first call (flag still false) shows the window.
        ObjShow(!m_bShow);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Returns to the category picker, with the list and the info panel hidden until a category
        // is chosen.
        m_SelectType.SetActive(true);
        m_HeroList.SetActive(false);
        m_HeroCollInfo.gameObject.SetActive(false);
    }

    #region 点击士兵
    /// <summary>
    /// 点击士兵
    /// </summary>
    void ClickSoilder()
    {
        UpdateList(_GROUPS_.HeroType.SOLIDER);
    }
    #endregion

    #region 点击小型怪兽
    /// <summary>
    /// 点击小型怪兽
    /// </summary>
    void ClickSmallMonster()
    {
        UpdateList(_GROUPS_.HeroType.SMALLMON);
    }
    #endregion

    #region 点击中型怪兽
    /// <summary>
    /// 点击中型怪兽
    /// </summary>
    void ClickMidMonster()
    {
        UpdateList(_GROUPS_.HeroType.MIDMON);
    }
    #endregion

    #region 点击大型怪兽
    /// <summary>
    /// 点击大型怪兽
    /// </summary>
    void ClickBigMonster()
    {
        UpdateList(_GROUPS_.HeroType.BIGMON);
    }
    #endregion

    #region 点击英雄
    /// <summary>
    /// 点击英雄
    /// </summary>
    void ClickHero()
    {
        UpdateList(_GROUPS_.HeroType.HERO);
    }
    #endregion

    #region 更新单位列表
    /// <summary>
    /// 更新单位列表
    /// </summary>
    public void UpdateList(_GROUPS_.HeroType type)
    {
        // Entries from the previous category are removed at once rather than at the end of the
        // frame, as Destroy would do.
        foreach (HeroCollObj co in m_HeroListObj)
        {
            DestroyImmediate(co.gameObject);
        }
        m_HeroListObj.Clear();

        m_SelectType.SetActive(false);
        m_HeroList.SetActive(true);

        //显示对应的列表
        List<uint> HeroList = new List<uint>();
        if (type == _GROUPS_.HeroType.SOLIDER)
        {
            HeroList = _GROUPS_.m_SoilderList;
        }
        else if (type == _GROUPS_.HeroType.SMALLMON)
        {
            HeroList = _GROUPS_.m_SmallMonList;
        }
        else if (type == _GROUPS_.HeroType.MIDMON)
        {
            HeroList = _GROUPS_.m_MidMonList;
        }
        else if (type == _GROUPS_.HeroType.BIGMON)
        {
            HeroList = _GROUPS_.m_BigMonList;
        }
        else if (type == _GROUPS_.HeroType.HERO)
        {
            HeroList = _GROUPS_.m_HeroList;
        }
        else
        {
            // An unknown type returns here after the old entries are cleared and the list view is
            // shown, so the list stays empty and no loading overlay opens.
            return;
        }

	    // The overlay stays up until SetList has built every entry and closes it.
	    MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading,false);
        StartCoroutine(SetList(HeroList));


        // The panel position and clip range are reset on every category switch.
        m_HeroCollPanel.gameObject.transform.localPosition = new Vector3(0f, -10f, -5f);
        m_HeroCollPanel.clipRange = new Vector4(0, 40, 965, 400);        
    }

    IEnumerator SetList(List<uint> t_HeroList)
    {
        // Each id waits for the end of a frame before the next one, so a list of 20 ids takes
        // about 20 frames to fill.
        foreach (uint uID in t_HeroList)
        {
            HeroCollObj hero = GData.dataLoadManager.LoadObject("HeroCollObj", "OOMGUI/QuestWnd/").GetComponent<HeroCollObj>();
            hero.gameObject.transform.parent = m_HeroCollParent.transform;
            NGUITools.SetActive(hero.gameObject, true);
            hero.m_HeroCollWnd = this;
            hero.UpdateList(uID);

            m_HeroListObj.Add(hero);

            // The drag panel is reset only when the grid reposition reports true.
            if (m_HeroGrid.RepositionEndReturnTrue(true))
            {
                m_HeroCollDragPanel.ResetPosition(true);
            }
            yield return new WaitForEndOfFrame();
        }
	    // With an empty id list, no yield is reached, so this runs inside the StartCoroutine call
	    // and the overlay closes at once.
	    MainScreenEx.m_MainScreenEx.CloseLoading(null);
    }
    #endregion

    /// <summary>
    /// 更新片段
    /// </summary>
    public void UpdateTargetObj()
    {
        // Refreshes every picture in every entry by calling UpdateHero again with that picture's
        // own id.
        foreach (HeroCollObj hco in m_HeroListObj)
        {
            foreach (HeroCollPicObj pic in hco.m_HeroList)
            {
                pic.UpdateHero(pic.m_uID);
            }
        }
    }

    /// <summary>
    /// 显示图鉴信息界面
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
        }
        else
        {
            // Hiding leaves the entries in m_HeroListObj; they are destroyed only on the next
            // UpdateList.
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }
}
