/*
 * Floating text that moves and fades out, then deletes its own GameObject. SetData sets the text
 * and colour, gives the position and alpha tweens the same duration and starts both. When the
 * alpha tween ends, it calls Destroy by name.
 */
using UnityEngine;
public class WordAni : MonoBehaviour 
{
  //data
  public UILabel m_pText;
  private void Start()
  {
      // Starts fully transparent so the label is hidden until the alpha tween takes over.
      m_pText.alpha = 0.0f ;
  }
  private void Update()
  {
        
  }
  public void SetData(string pText,Color Color,float fDuration = 1.0f)
  {
      m_pText.text = pText ;
      m_pText.color = Color ;
      m_pText.GetComponent<TweenPosition>().duration = fDuration ;
      m_pText.GetComponent<TweenPosition>().Play(true) ;
      m_pText.GetComponent<TweenAlpha>().duration = fDuration ;
      // The callback is looked up by this string, so renaming the private Destroy method would
      // stop the cleanup.
      m_pText.GetComponent<TweenAlpha>().callWhenFinished = "Destroy" ;
      m_pText.GetComponent<TweenAlpha>().Play(true) ;
  }
  private void Destroy()
  {
      m_pText.GetComponent<TweenAlpha>().enabled = false ;
      m_pText.GetComponent<TweenPosition>().enabled = false ;
      GameObject.Destroy(this.gameObject) ;
  }
}
