/*
 * Plays an opening by turning prepared text and picture objects on one step at a time, then asks
 * the login window to show character creation and removes itself. Texts stay visible once shown.
 * Pictures 03 and 04 are each hidden by the step that follows them.
 */
using System.Collections;
using UnityEngine;

public class OpenAniJp : MonoBehaviour
{
    public LoginWnd m_LoginWnd;
    public GameObject m_opText01;
    public GameObject m_opText02;
    public GameObject m_opText03;
    public GameObject m_opPic03;
    public GameObject m_opText04;
    public GameObject m_opPic04;
    public GameObject m_opText05;
    public GameObject m_opText06;
    public GameObject m_opText07;
    public GameObject m_opPic07;

    // Use this for initialization
    void Start()
    {
        ShowOpText01();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShowOpText01()
    {
        m_opText01.SetActive(true);
    }

    void ShowOpText02()
    {
        m_opText02.SetActive(true);
    }

    void ShowOpText03()
    {
        m_opText03.SetActive(true);
        m_opPic03.SetActive(true);
    }

    void ShowOpText04()
    {
        m_opPic03.SetActive(false);
        m_opText04.SetActive(true);
        m_opPic04.SetActive(true);
    }
    void ShowOpText05()
    {
        m_opPic04.SetActive(false);
        m_opText05.SetActive(true);
    }
    void ShowOpText06()
    {
        m_opText06.SetActive(true);
    }
    void ShowOpText07()
    {
        m_opPic07.SetActive(true);
        m_opText07.SetActive(true);
    }
    void FinishOpenAni()
    {
        StartCoroutine(DelayTimeThenOpenCreateCharWnd());
    }

    /// <summary>
    /// Waits 1.5 seconds and sends the message without requiring a receiver, then destroys this
    /// object, which ends the opening.
    /// </summary>
    IEnumerator DelayTimeThenOpenCreateCharWnd()
    {
        yield return new WaitForSeconds(1.5f);
        Debug.Log("1111");
        m_LoginWnd.SendMessage("showCreateCharacterArea", SendMessageOptions.DontRequireReceiver);
        Destroy(this.gameObject);
    }
}
