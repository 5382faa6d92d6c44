/*
 * Shows one found item's icon: SetData hides the object when m_Item is null, otherwise shows it
 * and uses the item type's name as the sprite name.
 */
using UnityEngine;

using TELRELIN.GameData;


public class FinditemObj : MonoBehaviour
{
	public UISprite m_Icon;
	public _FINDITEM_ m_Item=null;
	// Use this for initialization
	void Start ()
    {
        // Runs once, moving the object 430 units along its own up axis.
        transform.position += transform.up * 430.0f;
    }
	
	// Update is called once per frame
	void Update () 
    {
	    
	}


    public void SetData()
    {
        if (m_Item==null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);

            m_Icon.spriteName = m_Item.Type.ToString();

           


        }
    }
}
