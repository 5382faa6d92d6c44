using UnityEngine;
using TELRELIN;
using TELRELIN.Network.Protocols.GameClient;

/// <summary>
/// Holds references to an item icon and its rank frame, with no behaviour.
/// </summary>
public class ItemBox : MonoBehaviour 
{
	public UISprite m_Icon;
	public UISprite m_RankBox;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
