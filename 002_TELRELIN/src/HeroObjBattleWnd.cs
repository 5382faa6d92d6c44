/*
 * Drives one hero slot's cooldown display in the battle UI. SetHeroCDTimer stores begin and end
 * times, and Update then drains the CD mask each frame. When the cooldown ends, in Update or
 * through SetCDTimeUpNow, the times are zeroed, the ready particle is shown and onCDTimeUp fires.
 * Pause and stop are separate flags that freeze the display and push the end time back by the time
 * spent frozen.
 */
using UnityEngine;

public class HeroObjBattleWnd : MonoBehaviour {

	public delegate void VoidDelegate(GameObject go);

	public UILabel m_BattleTimesLabel;
	
	public UISprite m_Box;

	public UISprite m_FriendBox;

	public UISprite m_Head;
	
	public UISprite m_forbiddenPic;
	
	public UISprite m_CDMask;

	public GameObject m_cdTimeUpParticle;
	
	public GameObject m_FaithNotEnoughMask;

	public VoidDelegate onCDTimeUp;
	
	//用来记录玩家方索引位置的Index
	public int m_nPlayerTeamIndex = 0;

	//------------------CD Data-------------------//
	float m_fHeroCDBeginTime = 0f;
	float m_fHeroCDEndTime = 0f;
	bool m_bPauseCDTiming = false;
	float m_fPauseTime = 0f;
	public bool m_bIsCDing = false;
	bool m_bStopCDTiming = false;


	void Start(){
		
		SetCDTimingUpParticle(false);

	}
	// Update is called once per frame
	void Update () {

		// Zero begin or end times mean no cooldown is running.
		if( m_fHeroCDEndTime != 0f && m_fHeroCDBeginTime != 0f){
			if(m_bStopCDTiming){
				return;
			}
			if(m_bPauseCDTiming){
				return;
			}
			float currentTime = Time.time;
			if(m_fHeroCDEndTime > currentTime ){
				// Elapsed fraction, e.g. begin 10, end 20, now 15 gives 0.5, so the mask is half
				// filled.
				float scale = (currentTime - m_fHeroCDBeginTime) / (m_fHeroCDEndTime - m_fHeroCDBeginTime);
				m_CDMask.fillAmount = 1 - scale;

			}else{
				m_fHeroCDBeginTime = 0f;
				m_fHeroCDEndTime = 0f;
				m_CDMask.fillAmount = 0;
				m_bIsCDing = false;
				SetCDTimingUpParticle(true);
				onCDTimeUp(gameObject);
			}
		}

	
	}

	void OnDrag(Vector2 delta){
        // BattleWnd is looked up three parents above this slot, so this depends on the UI
        // hierarchy.
        BattleWnd battleWnd = this.gameObject.transform.parent.parent.parent.gameObject.GetComponent<BattleWnd>();
      
        if( battleWnd != null && delta.y < 0){
            battleWnd.OnRollingDownHeroObjBar();
        }
	}

	public void SetHeroCDTimer(float fCDTime){
		// A zero duration makes end equal begin, so the next Update ends the cooldown at once.
		if(fCDTime < 0){
			return;
		}
		
		float fCurTime = Time.time;
		
		m_fHeroCDBeginTime = fCurTime;
		
		m_fHeroCDEndTime = fCurTime + fCDTime;
		
		m_bIsCDing = true;
		
		m_CDMask.fillAmount = 1;

		SetCDTimingUpParticle(false);
	}
	public void reset(){
	}
	
	/// <summary>
	/// The pause time is recorded only when the first of pause or stop turns on, and applied when
	/// the last turns off, so overlapping them counts the gap once.
	/// </summary>
	public void SwitchPauseCDTiming(){
		if(m_bPauseCDTiming){
			m_bPauseCDTiming = false;
			if(!m_bStopCDTiming){
				SetPauseCDTiming(false);
			}
		}else{
			m_bPauseCDTiming = true;
			if(!m_bStopCDTiming){
				SetPauseCDTiming(true);
			}
		}
	}
	public void SwitchStopCDTiming(){
		if(!m_bStopCDTiming){
			m_bStopCDTiming = true;
			if(!m_bPauseCDTiming){
				SetPauseCDTiming(true);
			}
		}else{
			m_bStopCDTiming = false;
			if(!m_bPauseCDTiming){
				SetPauseCDTiming(false);
			}
		}
	}
	public void SetPauseCDTiming(bool bPause){
		if(bPause){
			m_fPauseTime = Time.time;
		}else{
			// Paused at 12, resumed at 15, an end time of 20 becomes 23.
			m_fHeroCDEndTime = m_fHeroCDEndTime + (Time.time - m_fPauseTime);
		}
	}
	/// <summary>
	/// 设置CD结束后的粒子
	/// </summary>
	public void SetCDTimingUpParticle(bool bShow){
		if( m_cdTimeUpParticle != null){
			if(bShow){
				m_cdTimeUpParticle.SetActive(true);
				m_cdTimeUpParticle.GetComponent<ParticleSystem>().Play();
			}else{
				m_cdTimeUpParticle.GetComponent<ParticleSystem>().Stop();
				m_cdTimeUpParticle.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 保命技的瞬CD
	/// </summary>
	public void SetCDTimeUpNow(){
		// Ends the cooldown the same way Update's expiry branch does, even while paused or
		// stopped.
		m_fHeroCDBeginTime = 0f;	
		
		m_fHeroCDEndTime = 0f;		
		
		m_CDMask.fillAmount = 0f;
		m_bIsCDing = false;
		SetCDTimingUpParticle(true);
		onCDTimeUp(gameObject);
	}
}
