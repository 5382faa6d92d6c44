/*
 * Displays one piece of equipment's name, icon, stars, start and growth values and mold quality,
 * either alone or as a before-and-after pair, and sends a C2M_Mold request for it after a
 * confirmation. SetDataForOnlyOne fills the single view and keeps its text in the OnlyOne labels.
 * SetDataForCompare copies those labels into the Before labels before overwriting them, so the
 * earlier state comes from the previous call. ObjShow activates the window and runs the one-time
 * Init, and the event button goes through Send and a confirm dialog to OnYes.
 */
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class MoldResultWnd : MonoBehaviour 
{
	public GameObject m_TitleIcon;
	public UILabel m_EquipName;
	public UILabel m_QualityComment;
	public UILabel m_Quality;
	public UILabel m_QualityCommentBefore;
	public UILabel m_QualityBefore;
	public UILabel m_QualityCommentOnlyOne;
	public UILabel m_QualityOnlyOne;
	public GameObject m_ShortComment;
	public GameObject m_LongComment;

	public GameObject m_EventBtn;
	public UILabel m_NeedGold;
	public UISprite m_EquipRankBox;
	public List<UISprite> m_EquipStar = new List<UISprite>();
	public UISprite m_ItemIcon;
	public UISprite m_NeedIcon;
	public UISprite m_NeedIconRank;
	public List<Color32> m_QualityColor = new List<Color32>();

	/// <summary>
	/// Holds the equipment from the latest call to either SetData method; OnYes sends its lUniqID,
	/// so one of those methods must have run with a non-null record before the button is used.
	/// </summary>
	public DB_ITEM_DATA m_EquipData;

	private bool m_bInit = false;
	private bool m_bShow = false; 
	
	void Start () 
	{
		UIEventListener.Get( m_EventBtn ).onClick += Send;
		
		// The cost label is fixed text set once here; nothing else in the class changes it.
		m_NeedGold.text = 10000.ToString();
	}

	void Update () 
	{

	}

	public void ObjShow()
	{
		// Toggles visibility using the tracked m_bShow flag.
		ObjShow( !m_bShow );
	}

	public void ObjShow( bool bShow )
	{
		if( bShow )
		{
			gameObject.SetActive( true );
			m_bShow = true;
			// m_bInit limits Init's body to one run per component, while UpdateData runs on every
			// show.
			Init();
			UpdateData();
		}
		else
		{
			gameObject.SetActive( false );
			m_bShow = false;
		}
	}

	private void Init()
	{
		if( m_bInit )
		{
			return;
		}

		// Table item 6001 supplies the icon and the rank frame for the cost display.
		_ITEMOOM_ ItemData = _GAMEDATA_< uint , _ITEMOOM_ >.GetData( 6001 );
		m_NeedIconRank.spriteName = "ItemBox" + ( SVR_DEFINE.RANK )ItemData.cRank;
		m_NeedIcon.SetIconEx( ItemData.pIconID , "itemicon" , "OOMDATA/ICON/" );

		// JP and JP_TEST versions replace the title sprite with one from the JP UI atlas.
		if( GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || 
		    GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP )
		{
			m_TitleIcon.GetComponent< UISprite >().SetIconEx( "MoldTitle" , "atlas2jp_ui" , "OOMDATA/ALLINONE/" );
		}
		
		m_bInit = true;
	}

	private void UpdateData()
	{

	}

	private void Send(GameObject Obj)
	{
		// String 218 is the confirmation text, and OnYes is the dialog's confirm callback.
		new Tip( TipWnd.TipType.CHOOSE , _GAMEDATA_< uint , _STRINGDATA_ >.GetData( 218 ).pString , OnYes );
	}

	private void OnYes()
	{
		// The request carries the equipment's unique ID and the login ID and is sent through the
		// main screen, which shows a loading indicator.
		C2M_Mold msg = new C2M_Mold();
		msg.lEquipUID = m_EquipData.lUniqID;
		msg.login_id = GData.m_lLoginID;
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol( msg );
	}

	public void SetDataForCompare( DB_ITEM_DATA Data )
	{
		m_EquipData = Data;
		// A null record is stored, and the labels keep their previous contents.
		if( m_EquipData == null )
		{
			return;
		}

		_ITEMOOM_ currentItem = _GAMEDATA_<uint, _ITEMOOM_ >.GetData( m_EquipData.uItemID );

		m_EquipName.text = currentItem.pName;

		// Order matters here: the previous comment is copied out of m_QualityCommentOnlyOne before
		// that label is overwritten. After SetDataForOnlyOne with record A and then this method
		// with B, the before labels show A and both current labels show B, ready for the next
		// comparison.
		m_QualityCommentBefore.text = m_QualityCommentOnlyOne.text;
		m_QualityComment.text = string.Format( _STRINGDATA_.GetString( 2501 ), m_EquipData.uStartValue.ToString(), m_EquipData.GrowUpValue.ToString() );
		m_QualityCommentOnlyOne.text = m_QualityComment.text;


		m_EquipRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)currentItem.cRank;
		m_ItemIcon.SetIconEx( currentItem.pIconID , "itemicon" , "OOMDATA/ICON/" );
		for( int i = 0; i < 6; ++i )
		{
			// Same centring as the ItemObj stars, at y -60: x = -50 + 20i + (6 - cRank) * 10, so
			// cRank 6 shows all six stars from -50 to 50.
			m_EquipStar [ i ].transform.localPosition = new Vector3( -50 + 20 * i , -60 , -3 ) + new Vector3( ( 6 - currentItem.cRank ) * 10 , 0 , 0 );
			if( i < currentItem.cRank )
			{
				m_EquipStar [ i ].gameObject.SetActive( true );
			}
			else
			{
				m_EquipStar [ i ].gameObject.SetActive( false );
			}
		}		
		
		// The quality text and colour are saved into the before labels first, for the same reason
		// as the comment copy above.
		m_QualityBefore.text = m_QualityOnlyOne.text;
		m_QualityBefore.color = m_QualityOnlyOne.color;

		// Levels 1 to 4 pick strings 111 to 114 as the argument to format 2502, and the colour is
		// m_QualityColor[cMoldLv - 1], so level 1 uses entry 0.
		switch( m_EquipData.cMoldLv )
		{
		case 1:
		{
			m_Quality.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 111 ).pString );                        
			break;
		}
		case 2:
		{
			m_Quality.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 112 ).pString );
			break;
		}
		case 3:
		{
			m_Quality.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 113 ).pString );
			break;
		}
		case 4:
		{
			m_Quality.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 114 ).pString );
			break;
		}
		}
		m_Quality.color = m_QualityColor[ ( int )m_EquipData.cMoldLv - 1 ];
		// Mirrors the new quality into the single-view labels so that a later comparison treats it
		// as the prior state.
		m_QualityOnlyOne.text = m_Quality.text;
		m_QualityOnlyOne.color = m_Quality.color;
		// Switches to the long layout for the two-state view; SetDataForOnlyOne switches back to
		// the short one.
		m_LongComment.SetActive( true );
		m_ShortComment.SetActive( false );
	}

	public void SetDataForOnlyOne( DB_ITEM_DATA Data )
	{
		m_EquipData = Data;
		if( m_EquipData == null )
		{
			return;
		}
		
		_ITEMOOM_ currentItem = _GAMEDATA_<uint, _ITEMOOM_ >.GetData( m_EquipData.uItemID );
		
		m_EquipName.text = currentItem.pName;
		
		// Format 2501 takes uStartValue as {0} and GrowUpValue as {1}, the same text the compare
		// view builds.
		m_QualityCommentOnlyOne.text = string.Format( _STRINGDATA_.GetString( 2501 ), m_EquipData.uStartValue.ToString(), m_EquipData.GrowUpValue.ToString() );
		
		
		m_EquipRankBox.spriteName = "ItemBox" + ( SVR_DEFINE.RANK )currentItem.cRank;
		m_ItemIcon.SetIconEx( currentItem.pIconID , "itemicon" , "OOMDATA/ICON/" );
		for( int i = 0; i < 6; ++i )
		{
			m_EquipStar [ i ].transform.localPosition = new Vector3( -50 + 20 * i , -60 , -3 ) + new Vector3( ( 6 - currentItem.cRank ) * 10 , 0 , 0 );
			if( i < currentItem.cRank )
			{
				m_EquipStar [ i ].gameObject.SetActive( true );
			}
			else
			{
				m_EquipStar [ i ].gameObject.SetActive( false );
			}
		}		

		switch( m_EquipData.cMoldLv )
		{
		case 1:
		{
			m_QualityOnlyOne.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 111 ).pString );
			break;
		}
		case 2:
		{
			m_QualityOnlyOne.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 112 ).pString );
			break;
		}
		case 3:
		{
			m_QualityOnlyOne.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 113 ).pString );
			break;
		}
		case 4:
		{
			m_QualityOnlyOne.text = string.Format( _STRINGDATA_.GetString( 2502 ), _GAMEDATA_<uint,_STRINGDATA_>.GetData( 114 ).pString );
			break;
		}
		}
		m_QualityOnlyOne.color = m_QualityColor[ ( int )m_EquipData.cMoldLv - 1 ];
		m_LongComment.SetActive( false );
		m_ShortComment.SetActive( true );
	}
}
