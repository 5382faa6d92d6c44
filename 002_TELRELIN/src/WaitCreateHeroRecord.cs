/// <summary>
/// Stores a hero ID, level, side flag, X position and lifetime, copied unchanged from constructor
/// arguments into public fields.
/// </summary>
public class WaitCreateHeroRecord
{
	public WaitCreateHeroRecord(uint nHeroID, uint uLevel, bool bIsLeft, float fPosX, float fLifeTime)
	{
		m_uHeroID = nHeroID;
		m_uLv = uLevel;
		m_bLeft = bIsLeft;
		m_fPos = fPosX;
		m_fLifeTime = fLifeTime;
	}
	
	public uint		m_uHeroID;
	public uint		m_uLv;
	public bool		m_bLeft;
	public float	m_fPos;
	public float	m_fLifeTime;
}
