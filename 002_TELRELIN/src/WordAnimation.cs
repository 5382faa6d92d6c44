using UnityEngine;

public class WordAnimation 
{
    public WordAni m_WordAni;
    public WordAnimation(GameObject Obj,Vector3 Pos,Vector3 Scale,string pText,Color Color,float fDuration = 1.0f)
    {
     	// Loads the "WordAni" prefab from the "OOMGUI/Animation/" folder and takes its WordAni
     	// component.
     	m_WordAni = (WordAni)GData.dataLoadManager.LoadObject("WordAni","OOMGUI/Animation/").GetComponent<WordAni>();
        // The parent is set first so that the scale and position below are relative to Obj.
        m_WordAni.gameObject.transform.parent = Obj.transform;
        m_WordAni.gameObject.transform.localScale = Scale;
        m_WordAni.gameObject.transform.localPosition = Pos;
        // Fills in and starts the tweens before the object is activated.
        m_WordAni.SetData(pText,Color,fDuration);
        NGUITools.SetActive(m_WordAni.gameObject,true);
    }
}
