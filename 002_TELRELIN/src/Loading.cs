using UnityEngine;
using TELRELIN.Network;
using TELRELIN.NetworkTasks;

/// <summary>
/// Cover shown while a request waits for its reply. It keeps the request, to send it again when
/// the server reports a reconnect, and the callback that CloseLoading runs.
/// </summary>
public class Loading : MonoBehaviour
{
    public enum LoadingType : byte
    {
        SimpleLoading,      //遮挡并显示读取动画
        OnlyForCover,       //只遮挡
    }

    public delegate void GetDo();

    public GameObject m_LoadingAni;     //读取动画

    [System.NonSerialized] public ProtocolBase m_Protocol;
    [System.NonSerialized] public GetDo m_GetDo;
    [System.NonSerialized] public bool m_bNoReSend;

    public void SetData(ProtocolBase protocol, GetDo getDo, LoadingType type, bool bNoReSend)
    {
        m_Protocol = protocol;
        m_GetDo = getDo;
        m_bNoReSend = bNoReSend;
        m_LoadingAni.SetActive(type == LoadingType.SimpleLoading);
    }

    public void ReSendProtocol()
    {
        if (m_Protocol != null && !m_bNoReSend)
        {
            NetworkTask.PostPacket(m_Protocol);
        }
    }

    /// <summary>
    /// Removes the cover without running the callback.
    /// </summary>
    public void DestroyThis()
    {
        if (MainScreenEx.m_MainScreenEx.m_LoadingWnd == this)
        {
            MainScreenEx.m_MainScreenEx.m_LoadingWnd = null;
        }
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
