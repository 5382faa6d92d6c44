/*
 * Creates the tutorial window from a loaded prefab, parents it under the main screen at z -1000,
 * activates it and initialises it with the given id, allowing one instance at a time.
 */
using UnityEngine;

public class TutorialWndExCreator
{
    public static GameObject m_UniqueInstance = null;

	//-------------------------------------------------------------------------
	public static void CreateTutorialWndEx(uint uID)
	{
        // While a previous window is still recorded, further calls only log and return.
        if (m_UniqueInstance != null)
        {
            Debug.Log("TutorialWndExCreator return because multiple wnd");
            return;
        }

        GameObject obj = GData.dataLoadManager.LoadObject("TutorialWndEx", "OOMGUI/TutorialWnd/");
        obj.transform.parent = MainScreenEx.m_MainScreenEx.transform;
        obj.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);
        obj.SetActive(true);
        TutorialWndEx script = obj.GetComponent<TutorialWndEx>();
        script.Init(uID);

        m_UniqueInstance = obj;
    }
}
