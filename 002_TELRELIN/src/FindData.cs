/*
 * Bundles a found rune with m_bUp, which picks the window's follow-up animation, and the map the
 * scene scrolls to.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class FindData
{
    public _RUNE_ m_Rune=null;
    public bool m_bUp=false;
    public SVR_DEFINE.MAPNUM m_EndMap=SVR_DEFINE.MAPNUM.MAP_INVALID;

    public FindData(_RUNE_ Data, bool bUp, SVR_DEFINE.MAPNUM EndMap)
    {
        m_Rune = Data;
        m_bUp = bUp;
        m_EndMap = EndMap;
    }
}
