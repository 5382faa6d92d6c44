/*
 * Unity component that only holds public scene references and data fields; its Start and Update do
 * nothing.
 */
using UnityEngine;


public class God : MonoBehaviour
{
    public GameObject m_OnBattle;
    public GameObject m_GodPic;
    public UISprite m_God;
    
    public uint m_uGodID;
    public int m_nNowPosIndex;
    public long m_lLoginID;
    public int m_nLevel;
    public string m_pName;
    public uint m_battleResult;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

}
