using UnityEngine;


/// <summary>
/// Holds the icon, frame and count widgets for one entry. It has no behaviour of its own.
/// </summary>
public class Oblation : MonoBehaviour 
{
	public UISprite m_Icon;
	public UISprite m_Box;
	public UILabel m_Num;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
