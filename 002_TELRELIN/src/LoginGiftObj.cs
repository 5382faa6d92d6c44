/*
 * Shows one day of the monthly login gift calendar as an item icon with a label. Create builds it
 * from a prefab under the given parent, stores its day, gift row and callback, and then SetData
 * resolves the gift item and label. Clicking the icon hands this cell back to the owning window
 * through m_SetComment.
 */
using UnityEngine; 

using TELRELIN.GameData;

public class LoginGiftObj : MonoBehaviour
{
    public UILabel m_Comment;
    public UISprite m_Pic;
    private _LOGINGIFT_ m_LoginGiftData;
    public Color m_GetColor;
    public Color m_UnGetColor;

    public int m_nDay;
    public _ITEMOOM_ m_CanGetItem;
    public LoginGiftWnd.SetComment m_SetComment;
    void Start()
    {
        UIEventListener.Get(m_Pic.gameObject).onClick = ClickIcon;
    }

    void Update()
    {
    }


    public static LoginGiftObj Create(Transform Parent ,_LOGINGIFT_ LoginGiftData , int nDay, LoginGiftWnd.SetComment SetComment)
    {
        LoginGiftObj gift = (GameObject.Instantiate(Resources.Load("OOMGUI/MainScreen/LoginGiftObj")) as GameObject).GetComponent<LoginGiftObj>();
        gift.transform.parent = Parent;
        gift.transform.localPosition = new Vector3(0, 0, -10f);
        gift.m_nDay = nDay;
        gift.m_LoginGiftData = LoginGiftData;
        gift.m_SetComment = SetComment;
        gift.SetData();
        NGUITools.SetActive(gift.gameObject, true);
        return gift;
    }



    public void SetData()
    {
        m_CanGetItem = _GAMEDATA_<uint, _ITEMOOM_>.GetData(m_LoginGiftData.uItemID);
        m_Pic.SetIconEx(m_CanGetItem.pIconID, "itemicon", "OOMDATA/ICON/");

        // Days up to the claimed count read "Get!" in m_GetColor; with a count of 3, day 3 shows
        // "Get!" and day 4 shows "4" in m_UnGetColor.
        if (m_nDay <= GData.PlayerParams.cLoginGiftCount)
        {
            m_Comment.text = "Get!";
            m_Comment.color = m_GetColor;
        }
        else
        {
            m_Comment.text = m_nDay.ToString();
            m_Comment.color = m_UnGetColor;

        }

    }

    public void ClickIcon(GameObject Obj)
    {
        if (m_SetComment != null)
        {
            m_SetComment(this);
        }
    }


}
