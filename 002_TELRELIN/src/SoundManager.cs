/*
 * Plays audio through separate GameObjects, each carrying an AudioSource and parented to the
 * camera, with static volumes for BGM, sound effects and voice. InitializeSound must run before
 * any SoundPlayer is built, since it sets the camera they attach to, and then it creates the BGM
 * and voice players. The volume setters store the value and push it to live players of that type.
 * DestroyPlayer releases a player once loading and its clip have finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	public class SoundPlayer {
		public enum SoundType : byte {
			BGM = 1,
			SOUND,
			VOICE
		};
		public GameObject PlayerObj;
		/// <summary>
		/// While true, DestroyPlayer keeps waiting in PLAYER_GC_TIME steps.
		/// </summary>
		public bool isLoading;
		public SoundType type;
		
		/// <summary>
		/// panLevel 0 plays the source as 2D audio, unaffected by its position.
		/// </summary>
		public SoundPlayer(SoundType t_type) {
			isLoading = false;
			type = t_type;
			PlayerObj = new GameObject("SoundPlayer");
			PlayerObj.AddComponent<AudioSource>();
			PlayerObj.audio.panLevel = 0.0f;
			PlayerObj.transform.parent = mainCamera.transform;
			PlayerObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			PlayerObj.audio.playOnAwake = false;
		}
	};

	
	/// <summary>
	/// Static so SoundPlayer's constructor can reach it; set by InitializeSound.
	/// </summary>
	static GameObject mainCamera;
	AudioListener sceneAudioListener;	// 音周り
	
	public const string VOICE_PATH = "OOMDATA/VOICE/";
	public const string SOUND_PATH = "OOMDATA/SOUND/";
	public const string BGM_PATH = "OOMDATA/BGM/";
	static float m_Bgm_Volume = 0.75f;
	static float m_Sound_Volume = 0.5f;
	static float m_Voice_Volume = 0.5f;
	public SoundPlayer BgmPlayer;
	public SoundPlayer SoundPlayerOneShot;
	public List<SoundPlayer> PlayerList = new List<SoundPlayer>();
	/// <summary>
	/// SOUND players whose clip ended are parked here by DestroyPlayer instead of being destroyed.
	/// </summary>
	private List<SoundPlayer> SoundFreeList = new List<SoundPlayer>();
	public const float PLAYER_GC_TIME = 5.0f;
	
	public float BgmVolume{
		set{
			m_Bgm_Volume = value;
			if( BgmPlayer != null )
				if( BgmPlayer.PlayerObj != null )
					BgmPlayer.PlayerObj.audio.volume = m_Bgm_Volume;
		}get{
			return m_Bgm_Volume;
		}
		}
	
	public float SoundVolume{
		set{
			m_Sound_Volume = value;
			// Only SOUND-type entries in PlayerList change; null players or objects are skipped.
			for(int i = 0; i < PlayerList.Count; ++i )
				if( PlayerList[i] != null )
					if( PlayerList[i].type == SoundPlayer.SoundType.SOUND )
						if( PlayerList[i].PlayerObj != null )
							PlayerList[i].PlayerObj.audio.volume = m_Sound_Volume;
		}get{
			return m_Sound_Volume;
		}
		}
	
	public float VoiceVolume{
		set{
			m_Voice_Volume = value;
			if( SoundPlayerOneShot != null )
				if( SoundPlayerOneShot.PlayerObj != null )
					SoundPlayerOneShot.PlayerObj.audio.volume = m_Voice_Volume;
		}get{
			return m_Voice_Volume;
		}
		}
	
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void InitializeSound( GameObject gameObject ){
		mainCamera = gameObject;
		// Unity's bool check skips a null or destroyed camera; an already found listener is kept.
		if( mainCamera && sceneAudioListener == null) // ない場合、オーディオリスナーを取得してくる
			sceneAudioListener = mainCamera.GetComponent<AudioListener>();
		
		BgmPlayer = new SoundPlayer(SoundPlayer.SoundType.BGM);
		SoundPlayerOneShot = new SoundPlayer(SoundPlayer.SoundType.VOICE);
	}
	
	public IEnumerator DestroyPlayer( SoundPlayer splayer ){
		while( splayer.isLoading ){
			yield return new WaitForSeconds(PLAYER_GC_TIME);
		}
		
		if( splayer.PlayerObj != null ){
			if( splayer.PlayerObj.audio.clip != null ){
				// Waits one clip length from this point, e.g. a 3 s clip is stopped and freed 3 s
				// after the loading wait ends.
				yield return new WaitForSeconds( splayer.PlayerObj.audio.clip.length );
				splayer.PlayerObj.audio.Stop();
				Destroy( splayer.PlayerObj.audio.clip );
				splayer.PlayerObj.audio.clip = null;
			}
			
			if( splayer.type == SoundPlayer.SoundType.SOUND ){
				SoundFreeList.Add( splayer );
			}
			else{
				PlayerList.Remove(splayer);
				if( splayer.PlayerObj != null ){
					Destroy( splayer.PlayerObj );
				}
				splayer = null;
			}
		}
		else{
			PlayerList.Remove(splayer);
			if( splayer.PlayerObj != null ){
				Destroy( splayer.PlayerObj );
			}
			splayer = null;				
		}
	}
}
