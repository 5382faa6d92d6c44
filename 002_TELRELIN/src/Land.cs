/*
 * Holds a land tile's sprite, numeric ID and selection-marker object; Start and Update do nothing.
 */
using FY;
using TELRELIN.GameData;
using UnityEngine;

public class Land : MonoBehaviour
{
    public GameObject m_HasSelect;
    public UISprite m_Land;  //地块贴图
    public uint m_uLandID;  //地块ID


    void Start()
    {

    }

    void Update()
    {

    }
}
