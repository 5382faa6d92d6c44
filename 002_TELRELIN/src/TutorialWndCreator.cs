/*
 * Loads the tutorial window prefab, stores its component on MainScreenEx and parents it under that
 * object's transform at local z -1450. It then activates the window and calls Init with the
 * tutorial ID. Init destroys the window when no steps exist.
 */
using UnityEngine;

public class TutorialWndCreator
{

    public TutorialWndCreator()
    {
    }

    public static void CreateTutorialWnd(uint uID)
    {
        MainScreenEx.m_MainScreenEx.m_TutorialWnd = GData.dataLoadManager.LoadObject(
          "TutorialWnd", @"OOMGUI/TutorialWnd/").GetComponent<TutorialWnd>();
        MainScreenEx.m_MainScreenEx.m_TutorialWnd.gameObject.transform.parent =
            MainScreenEx.m_MainScreenEx.transform;
        MainScreenEx.m_MainScreenEx.m_TutorialWnd.gameObject.transform.localPosition =
            new Vector3(0, 0, -1450);
        NGUITools.SetActive(
        MainScreenEx.m_MainScreenEx.m_TutorialWnd.gameObject, true);
        // Init runs last, after the window is parented and active, so its first step is created on
        // a live object.
        MainScreenEx.m_MainScreenEx.m_TutorialWnd.Init(uID);
    }
}
