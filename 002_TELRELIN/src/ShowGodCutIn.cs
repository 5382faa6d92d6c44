/*
 * Builds a cut-in from the GodCutIn prefab under a given parent and starts it at once.
 */
using UnityEngine;

public class ShowGodCutIn
{
    public GodCutIn m_Obj;

    public ShowGodCutIn(GameObject m_Parent, string pSpriteName, string pPrefabName, GodCutIn.EndDo EndDo)
    {
        m_Obj = (Object.Instantiate(Resources.Load("OOMGUI/BattleWnd/GodCutIn")) as GameObject).GetComponent<GodCutIn>();
        // The end callback is set before Play, so it is in place when the sequence finishes.
        m_Obj.m_EndShowDo = EndDo;
        m_Obj.transform.parent = m_Parent.transform;
        m_Obj.transform.localPosition = new Vector3(0, 0, -1500f);
        // The sprite name gets an "f" suffix.
        m_Obj.m_God.GetComponent<UISprite>().SetIconEx(pSpriteName + "f", pPrefabName, "OOMDATA/ROLE/");
        m_Obj.Play();
    }
}
