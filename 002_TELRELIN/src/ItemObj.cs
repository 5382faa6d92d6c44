/*
 * Drives one slot in an item list by filling its labels, rank frame and stars from an item record
 * (DB_ITEM_DATA), a bare table row, or a compose entry (_PANDORA_). Each fill method looks the
 * item up in the _GAMEDATA_ tables by ID and switches between an equipment panel (m_EquipShow) and
 * a plain item panel (m_ItemShow). Using an item goes through UseItem, which asks for
 * confirmation, then OnYes, which calls the owner's m_UseItem and shows a follow-up tip chosen by
 * item type. Selection goes back to the owner through m_SelectItem, and SetSelect and CancelSelect
 * toggle the highlight and the select button's caption.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class ItemObj : MonoBehaviour 
{
	public UISprite m_Icon;
	public GameObject m_UseBtn;
	public GameObject m_SelectBtn;
	public GameObject m_Empty;
	public GameObject m_Bg;

	/// <summary>
	/// SelectItem sends this record whenever it is non-null and falls back to m_ComposeItemData
	/// only when it is null.
	/// </summary>
	public DB_ITEM_DATA m_ItemDBData;
	public _PANDORA_ m_ComposeItemData;

	public GameObject m_SelectShow;
	public UILabel m_ItemNum;
	public UILabel m_ItemName;
	public UILabel m_Num;
	public UILabel m_Comment;
	public UISprite m_RankBox;
	public UISprite m_ItemBorder;
	public UILabel m_SelectBtnName;
	public UILabel m_WhoEquipSecondRow;
	
	public delegate void UseItemAction( DB_ITEM_DATA ItemData );
	public delegate void SelectItemAction( object Obj );
	
	/// <summary>
	/// The owning list assigns these; OnYes and SelectItem invoke them without a null check, so
	/// they must be set before the slot's buttons are used.
	/// </summary>
	public UseItemAction m_UseItem;
	public SelectItemAction m_SelectItem;
	/// <summary>
	/// Six star sprites; every star loop indexes 0 to 5, so the list needs at least six entries.
	/// </summary>
	public List<UISprite> m_Star = new List<UISprite>();
	/// <summary>
	/// Indexed by cMoldLv - 1, so entry 0 is the colour for mold level 1.
	/// </summary>
	public List<Color32> m_QualityColor = new List<Color32>();
	/// <summary>
	/// m_RankColor and m_OutLineColor are indexed directly by an equipping hero's cRank, for the
	/// text and outline of the hero's name.
	/// </summary>
	public List<Color> m_RankColor = new List<Color>();
	public List<Color> m_OutLineColor = new List<Color>();
	public GameObject m_ItemShow;

	public GameObject m_EquipShow;
	public UILabel m_EquipName;
	public UILabel m_EquipLv;
	public UILabel m_EquipAdd;
	public UILabel m_EquipWhoEquip;
	public UILabel m_EquipQuality;
	public UILabel m_EquipWhoEquipSecondRow;

	void Start () 
	{
		// Points the use button's message at this object so that the button's call reaches this
		// component.
		m_UseBtn.GetComponent<UIButtonMessage>().target = gameObject;
		m_SelectShow.SetActive( false );
	}

	void Update () 
	{

	}
	
	public void SetEmpty()
	{		
		// Hides every child, then re-enables only the background and the empty marker, so those
		// two are the only children left visible.
		for( int i = 0 ; i < transform.GetChildCount() ; ++i )
		{
			transform.GetChild( i ).gameObject.SetActive( false );
		}		
		m_Bg.SetActive( true );
		m_Empty.SetActive( true );
	}

	private void UseItem()
	{
		_ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData( m_ItemDBData.uItemID );
		// String 188 takes the item name as {0}, and OnYes is passed as the dialog's confirm
		// callback.
		new Tip( TipWnd.TipType.CHOOSE , string.Format( _GAMEDATA_<uint,_STRINGDATA_>.GetData( 188 ).pString , Item.pName ) , OnYes , null );
	}

	private void OnYes()
	{
		// The owner's handler runs first; the tips below only report the result and change no
		// data.
		m_UseItem( m_ItemDBData );
		
		_ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData( m_ItemDBData.uItemID );
		// SUMMON, SCROLLPACK, FRAGMENTPACK and BOX all show the item's own comment, GOLD shows
		// string 189 filled with nGetResource, and any other type shows no tip.
		if( Item.Type == _ITEMOOM_.ItemType.SUMMON )
		{
			new Tip( TipWnd.TipType.TIP , Item.pComment );
		}
		if( Item.Type == _ITEMOOM_.ItemType.SCROLLPACK )
		{
			new Tip( TipWnd.TipType.TIP , Item.pComment );
		}
		if( Item.Type == _ITEMOOM_.ItemType.FRAGMENTPACK )
		{
			new Tip( TipWnd.TipType.TIP , Item.pComment );
		}
		if( Item.Type == _ITEMOOM_.ItemType.BOX )
		{
			new Tip( TipWnd.TipType.TIP , Item.pComment );
		}
		if( Item.Type == _ITEMOOM_.ItemType.GOLD )
		{
			new Tip( TipWnd.TipType.TIP , string.Format( _GAMEDATA_<uint,_STRINGDATA_>.GetData( 189 ).pString , Item.nGetResource ) );
		}
	}

	private void SelectItem()
	{
		// The receiver gets a plain object and must check whether it is a DB_ITEM_DATA or a
		// _PANDORA_.
		if( m_ItemDBData != null )
		{
			m_SelectItem( m_ItemDBData );
		}
		else
		{
			m_SelectItem( m_ComposeItemData );
		}
	}

	public void SetData( bool bShowNum = true , bool bShowEquip = false )
	{
		_ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData( m_ItemDBData.uItemID );
		// A missing table row turns the slot into the empty state instead of filling its labels.
		if( Item == null )
		{
			SetEmpty();
			return;
		}

		if( bShowEquip )
		{
			_MOLD_ Mold = _GAMEDATA_<uint, _MOLD_>.GetData( Item.uMoldID );
			m_EquipName.text = Item.pName;
			m_EquipLv.text = "LV." + m_ItemDBData.uLv.ToString();

			// The bonus line names the stat chosen by the mold's cAddType and computes its value
			// from the record's level, growth value and start value; any other AddType leaves the
			// previous text in place.
			switch( Mold.cAddType )
			{
				
				case TELRELIN.GameData._MOLD_.AddType.ATK:
				{
					m_EquipAdd.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 503 ).pString + " + " + Mold.GetAtk( ( int )m_ItemDBData.uLv , m_ItemDBData.GrowUpValue , m_ItemDBData.uStartValue ).ToString();
				}
				break;
				
				case TELRELIN.GameData._MOLD_.AddType.DEF:
				{
					m_EquipAdd.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 504 ).pString + " + " + Mold.GetDEF( ( int )m_ItemDBData.uLv , m_ItemDBData.GrowUpValue , m_ItemDBData.uStartValue ).ToString();
				}
				break;
				
				case TELRELIN.GameData._MOLD_.AddType.HP:
				{
					m_EquipAdd.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 505 ).pString + " + " + Mold.GetHP( ( int )m_ItemDBData.uLv , m_ItemDBData.GrowUpValue , m_ItemDBData.uStartValue ).ToString();
				}
				break;
			}
			// Mold levels 1 to 4 map to strings 111 to 114, and the colour line indexes
			// m_QualityColor by cMoldLv - 1, so the record is expected to hold a level from 1 to
			// 4.
			switch( m_ItemDBData.cMoldLv )
			{
			
			case 1:
				{
					m_EquipQuality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData( 111 ).pString;
				}
				break;
				
			case 2:
				{
					m_EquipQuality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData( 112 ).pString;
				}								
				break;
				
			case 3:
				{
					m_EquipQuality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData( 113 ).pString;				
				}								
				break;
				
			case 4:
				{
					m_EquipQuality.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData( 114 ).pString;				
				}								
				break;
			}
			m_EquipQuality.color = m_QualityColor[ ( int )m_ItemDBData.cMoldLv - 1 ];
			// A non-zero lWhoEquipUniqID means a hero holds the item. The hero's name is coloured
			// by its rank, and the second row gets string 1503 after a line break so it sits under
			// the name. Zero clears the name and shows string 1504 instead.
			if( m_ItemDBData.lWhoEquipUniqID != 0 )
			{
				_HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData( m_ItemDBData.lWhoEquipUniqID );
				m_EquipWhoEquip.text = Hero.pName;
				m_EquipWhoEquip.color = m_RankColor[ ( int )Hero.cRank ];
				m_EquipWhoEquip.effectColor = m_OutLineColor[ ( int )Hero.cRank ];
				
				m_EquipWhoEquipSecondRow.text = "\n" + _GAMEDATA_<uint,_STRINGDATA_>.GetData( 1503 ).pString;
			}
			else
			{
				m_EquipWhoEquip.text = string.Empty;
				m_EquipWhoEquipSecondRow.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 1504 ).pString;
			}
			m_EquipShow.SetActive( true );
			m_ItemShow.SetActive( false );
		}
		else
		{
			m_ItemNum.text = string.Empty;
			m_ItemName.text = Item.pName;
			
			m_Comment.text = Item.pComment;
			// With bShowNum set, the second row reads "<string 126> : uNum"; otherwise the same
			// owner display as the equipment panel is written into m_Num.
			if( bShowNum )
			{		
				m_WhoEquipSecondRow.text = _GAMEDATA_< uint , _STRINGDATA_ >.GetData( 126 ).pString + " : " + m_ItemDBData.uNum.ToString();
				m_Num.text = string.Empty;
			}
			else
			{			
				if( m_ItemDBData.lWhoEquipUniqID != 0 )
				{
					_HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData( m_ItemDBData.lWhoEquipUniqID );
					m_Num.text = Hero.pName;
					
					m_Num.color = m_RankColor[ ( int )Hero.cRank ];
					m_Num.effectColor = m_OutLineColor[ ( int )Hero.cRank ];
					
					m_WhoEquipSecondRow.text = "\n" + _GAMEDATA_<uint,_STRINGDATA_>.GetData( 1503 ).pString;
				}
				else
				{
					m_Num.text = string.Empty;
					m_WhoEquipSecondRow.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 1504 ).pString;
				}
			}
			m_EquipShow.SetActive( false );
			m_ItemShow.SetActive( true );
		}
		// Caption 532 is the unselected state; SetSelect swaps in 533 and CancelSelect restores
		// 532.
		m_SelectBtnName.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 532 ).pString;

		// The frame sprite name is "ItemBox" followed by the name of the RANK enum member for the
		// item's cRank.
		m_RankBox.spriteName = "ItemBox" + ( SVR_DEFINE.RANK )Item.cRank;
		//get rank			
		for( int i = 0 ; i < 6 ; ++i )
		{
			// Star i sits at x = -50 + 20i, shifted right by (6 - cRank) * 10, so the visible
			// stars centre on x = 0; for cRank 3 the three shown stars land at -20, 0 and 20.
			m_Star[ i ].transform.localPosition = new Vector3( -50 + 20 * i , -40 , -5 ) + new Vector3( ( 6 - Item.cRank ) * 10 , 0 , 0 );
			if( i < Item.cRank )
			{
				m_Star[ i ].gameObject.SetActive( true );
			}
			else
			{
				m_Star[ i ].gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Shows a plain item from its table row alone, without a DB record (the compose list).
	/// </summary>
	public void SetData( _ITEMOOM_ Item )
	{
		m_EquipShow.SetActive( false );
		m_ItemShow.SetActive( true );
		m_ItemNum.text = string.Empty;
		m_ItemName.text = Item.pName;
		m_Comment.text = Item.pComment;
		// A bare table row has no count or owner, so the row shows a dash.
		m_WhoEquipSecondRow.text = "-";
		m_Num.text = string.Empty;
		m_SelectBtnName.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 532 ).pString;
		m_RankBox.spriteName = "ItemBox" + ( SVR_DEFINE.RANK )Item.cRank;
		for( int i = 0 ; i < 6 ; ++i )
		{
			m_Star[ i ].transform.localPosition = new Vector3( -50 + 20 * i , -40 , -5 ) + new Vector3( ( 6 - Item.cRank ) * 10 , 0 , 0 );
			m_Star[ i ].gameObject.SetActive( i < Item.cRank );
		}
	}

	public void SetSelect()
	{
		m_SelectShow.SetActive( true );
		m_SelectBtnName.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 533 ).pString;
	}

	public void CancelSelect()
	{
		m_SelectShow.SetActive( false );
		m_SelectBtnName.text = _GAMEDATA_<uint,_STRINGDATA_>.GetData( 532 ).pString;
	}

	public void SetComposeData()
	{
		// Reads the compose entry's item ID; if the row is missing, the method returns and the
		// slot keeps its previous contents.
		_ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData( m_ComposeItemData.uItemID );
		if( Item == null )
		{
			return;
		}
		
		// Only the equipment panel is hidden here; m_ItemShow and the select caption keep whatever
		// state they already had.
		m_EquipShow.SetActive( false );
		m_ItemName.text = Item.pName;
		m_RankBox.spriteName = "ItemBox" + ( SVR_DEFINE.RANK )Item.cRank;
		m_Comment.text = Item.pComment;
		m_WhoEquipSecondRow.text = "-";
		m_Num.text = string.Empty;
		
		for( int i = 0 ; i < 6 ; ++i )
		{
			// The centring offset is added to each star's current position, not to the base layout
			// that SetData rebuilds, so the final position depends on where the stars already sit.
			m_Star[ i ].transform.localPosition += new Vector3( ( 6 - Item.cRank ) * 10 , 0 , 0 );
			if( i < Item.cRank )
			{
				m_Star[ i ].gameObject.SetActive( true );
			}
			else
			{
				m_Star[ i ].gameObject.SetActive( false );
			}
		}
	}
}
