/*
 * Holds inspector references for one result entry: hero and item objects, their rank frames and
 * icons, a name label and a count label.
 */
using UnityEngine;
using TELRELIN.GameData;

public class ResultObjInUseItemWnd : MonoBehaviour 
{
	public GameObject m_Hero;
	public GameObject m_Item;
	public UISprite m_HeroRankBox;
	public UISprite m_HeroIcon;
	public UISprite m_ItemRankBox;
	public UISprite m_ItemIcon;
	public UILabel  m_ResultName;
	public UILabel  m_Num;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
