using UnityEngine;
using TELRELIN;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;

/// <summary>
/// Holds the enabled and disabled tint colours for a mercenary hero entry.
/// </summary>
public class MercenaryHeroObj : MonoBehaviour 
{
	public Color32 m_EnableColor;
	public Color32 m_UnEnableColor;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
