/*
 * Plays the game's background music and its one-shot sound effects through one scene-wide
 * instance. Start loads the stored music volume and starts a clip picked by SelectAudioClip, which
 * shuffles _BgSoundList so no clip repeats until all have played. Update counts mfBgAudiotime down
 * each frame. It fades the volume in at the start and out at the end of each clip through
 * ChangeVolume, and calls PlayMusic for the next clip when the time runs out. Each effect method
 * plays its clip once when the clip is assigned and the "SFX" preference is 0.
 */
using System.Collections.Generic;
using UnityEngine;
public class AudioManager : MonoBehaviour {
	
	public AudioClip _CurrentBgAudioClip;

	public float mfBgAudiotime; // time left before the current background clip ends.
	/// <summary>
	/// Full length of the current clip; Update compares mfBgAudiotime against it minus
	/// soundVariationTime to find the fade-in window.
	/// </summary>
	public float mfBgaudioLenth;

	public AudioClip _NormalButtonSound;
	public AudioClip _BallThrowingSond;
	public AudioClip _OnMissSound;
	public AudioClip _WrongButtonSound;
	public GameManager mgameManager ;
	public AudioClip _InputSound;
	public AudioClip _OnGoalSound10;
	public AudioClip _OnGoalSound20;
	public AudioClip _OnGoalSound30;
	public AudioClip _OnGoalSound40;
	public AudioClip _OnGoalSound50;
	public AudioClip _OnGoalSound100;
	public AudioClip _HighestScoreSound;
	public AudioClip _SuccessPurchaseSound;
	public AudioClip _GameEnterSound;
	public AudioClip _GameExitSound;
	public AudioClip _ComboGenerationSound;
	public AudioClip _GettingExtraPoint;
	public AudioClip _GettingExtraBall;
	public AudioClip _GettingExtraTicket;
	public AudioClip _AddingPowerUpSound;
	public AudioSource _BgAudio;
	public AudioSource _EventAudio;
	/// <summary>
	/// True while the "Music" preference turns music off; it freezes the countdown in Update, so no
	/// next clip is selected meanwhile.
	/// </summary>
	private bool mbIsPaused;
	public enum eGameStates{
		None=0,
		Pause,
		Resume
	}
	public enum esoundstateInGame{
		gui=0,
		gameplay
	}
	/// <summary>
	/// Seconds used for both the fade-in and the fade-out. Example: a 60 s clip with value 3 fades
	/// in while more than 57 s remain, fades out from 3 s left down to 1 s, and is silent under 1
	/// s.
	/// </summary>
	public float soundVariationTime;
	public List<AudioClip> _BgSoundList=new List<AudioClip>();
	/// <summary>
	/// Indices into _BgSoundList not yet played in this cycle; SelectAudioClip refills it with
	/// every index once it is empty.
	/// </summary>
	public List <int> _CurrentList=new List<int>();
	public esoundstateInGame sound;
	/// <summary>
	/// While this is Pause, Update does nothing, not even the countdown.
	/// </summary>
	public eGameStates _eGameStates;
	/// <summary>
	/// Current music volume, read and written by Update, ChangeVolume and PlayMusic, so each fade
	/// step continues from the last frame's value.
	/// </summary>
	private float mfsound=1.0f;
	private float mfsfxSound=1.0f;
	public static AudioManager instance=null;

	void Awake () 
	{
		// Each Awake overwrites the static reference, so the last loaded manager is the one
		// callers reach.
		instance=this;
		// Resets the stored music volume to full on every load; Update reads this key as the
		// fade-in target.
		PlayerPrefs.SetFloat("musicvalue",1);
	}

	// Use this for initialization
	void Start () {
		// GameManager must be fetched before SetSond, which reads the stored volume through it.
		mgameManager=GameManager.GetInstance();
		SetSond();
		PlayMusic(true);
	}

	void Update()
	{
		if(_eGameStates!=eGameStates.Pause)
		{
			// Fade-out window: from soundVariationTime seconds left down to 1 second.
			if(mfBgAudiotime<=soundVariationTime && mfBgAudiotime> 1.0f)
			{
				
				ChangeVolume(mfsound,0f,soundVariationTime);
				
			}
			else if(mfBgAudiotime>0 && mfBgAudiotime<1)
			{
				// Under one second left the volume is forced to zero, so the change of clip at
				// zero is silent.
				mfsound=0;
				transform.gameObject.GetComponent<AudioSource>().volume=mfsound;
			}
			else if(mfBgAudiotime<=0)
			{
				// Time is up, so the next clip starts. mfsound is still 0 here, so the fade-in
				// branch below brings the volume back up.
				PlayMusic(true);
				
			}
			else if(mfBgAudiotime>mfBgaudioLenth-soundVariationTime && mfsound!=PlayerPrefs.GetFloat("musicvalue"))
			{
				// Fade-in window: the first soundVariationTime seconds of the clip, until mfsound
				// reaches the stored volume.
				ChangeVolume(mfsound,PlayerPrefs.GetFloat("musicvalue"),soundVariationTime);
			}
			if(!mbIsPaused)
			{
				// The countdown stops while music is off, so the clip schedule resumes where it
				// stopped.
				mfBgAudiotime-=Time.deltaTime;
			}
		}
		
	}
	
	public void SoundStatefunction(esoundstateInGame pesoundStatevar)
	{
	}
	
	public void SetSond()
	{
		mfsound=mgameManager.UpdateFloatDataInDevice("musicvalue",1,true);
		transform.gameObject.GetComponent<AudioSource>().volume=mfsound;
	}
	public void NormalButtonSoundEvent()
	{
		if(_NormalButtonSound != null && PlayerPrefs.GetInt("SFX") == 0)
		{
			
			// PlayClipAtPoint spawns a temporary source that is removed when the clip ends, so
			// overlapping clicks do not cut each other off.
			AudioSource.PlayClipAtPoint(_NormalButtonSound,new Vector3(0f,0,-18),1 );
		}

	}
	
	/*X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X~X
	  Function        : wrongButtonClick
	  Description     : Performs wrong button click sound
	  Input           : void
	  Output          : void
	  Return          : void
	  */
	
	public void WrongButtonClick()
	{
		if(_WrongButtonSound != null && PlayerPrefs.GetInt("SFX") == 0)
		{
			AudioSource.PlayClipAtPoint(_WrongButtonSound,new Vector3(0f,0,-18f),1 );
		}
	}
	public void BallThrowingEvent()
	{
		if(_BallThrowingSond != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			AudioSource.PlayClipAtPoint(_BallThrowingSond,new Vector3(0f,0,-18f),1 );
		}
	}
	public void inputEvent()
	{
		if(_InputSound != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			// Unlike the button sounds, this effect and the ones below play at the world origin.
			AudioSource.PlayClipAtPoint(_InputSound,Vector3.zero,1);
		}
	}
	public void OnGoal10()
	{
		if(_OnGoalSound10 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound10,Vector3.zero,1);
		}
	}
	public void OnGoal20()
	{
		if(_OnGoalSound20 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound20,Vector3.zero,1);
		}
	}
	public void OnGoal30()
	{
		if(_OnGoalSound30 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound30,Vector3.zero,1);
		}
	}
	public void OnGoal40()
	{
		if(_OnGoalSound40 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound40,Vector3.zero,1);
		}
	}
	public void OnGoal50()
	{
		if(_OnGoalSound50 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound50,Vector3.zero,1);
		}
	}
	public void OnGoal100()
	{
		if(_OnGoalSound100 != null&& PlayerPrefs.GetInt("SFX") == 0)
		{
			
			AudioSource.PlayClipAtPoint(_OnGoalSound100,Vector3.zero,1);
		}
	}
	public void OnMissed()
	{
		if(_OnMissSound != null&& PlayerPrefs.GetInt("SFX") == 0 )
		{
			AudioSource.PlayClipAtPoint(_OnMissSound,Vector3.zero,1);
		}
	}
	public void OnGameEnterSound()
	{
		if(_GameEnterSound !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_GameEnterSound,Vector3.zero,1);
		}
	}
	public void OnGameExitSound()
	{
		if(_GameExitSound !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_GameExitSound,Vector3.zero,1);
		}
	}
	public void OnComboGenerationSound()
	{
		if(_ComboGenerationSound !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_ComboGenerationSound,Vector3.zero,1);
		}
	}
	public void OnGettingExtraPoint()
	{
		if(_GettingExtraPoint !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_GettingExtraPoint,Vector3.zero,1);
		}
	}
	public void OnGettingExtraBall()
	{
		if(_GettingExtraBall !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_GettingExtraBall,Vector3.zero,1);
		}
	}
	public void OnGettingExtraTicket()
	{
		if(_GettingExtraTicket !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_GettingExtraTicket,Vector3.zero,1);
		}
	}
	public void OnAddingPowerUp()
	{
		if(_AddingPowerUpSound !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			AudioSource.PlayClipAtPoint(_AddingPowerUpSound,Vector3.zero,1);
		}
	}
	public void OnHighestScore()
	{
		if(_HighestScoreSound !=null && PlayerPrefs.GetInt("SFX")== 0)
		{
			
			AudioSource.PlayClipAtPoint(_HighestScoreSound,Vector3.zero,1);
		}
	}
	public void OnSuccessPurchase()
	{
		if(_SuccessPurchaseSound != null && PlayerPrefs.GetInt("SFX")==0)
		{
			
			AudioSource.PlayClipAtPoint(_SuccessPurchaseSound,Vector3.zero,1);
		}
	}

	public AudioClip SelectAudioClip()
	{
		// With no clips this returns null; PlayMusic(true) reads the result's length, so it needs
		// at least one clip.
		if(_BgSoundList.Count==0)
			return null;
		AudioClip tempClip;
		int iNumplaylist=_CurrentList.Count;
		// Cycle finished: refill with indices 0..Count-1. Example with 3 clips: the list is
		// [0,1,2]; drawing slot 1 plays clip 1 and leaves [0,2].
		if(iNumplaylist<=0){
			for(int i=0; i<_BgSoundList.Count;i++){
				_CurrentList.Add(i);
			}

			iNumplaylist=_CurrentList.Count;
		}
			
		// The integer upper bound is exclusive, so any remaining slot can be drawn.
		int iRandomIndex = Random.Range(0,iNumplaylist);
		tempClip=_BgSoundList[_CurrentList[iRandomIndex]] ;
		_CurrentList.RemoveAt(iRandomIndex);

		return tempClip;
	}

	public void  PlayMusic(bool pbIsSelectionReq)
	{
		// Applies the current volume first, so after a fade-out the new clip starts silent.
		transform.gameObject.GetComponent<AudioSource>().volume=mfsound;
		// With false the assigned clip is resumed or paused without resetting the countdown.
		if(pbIsSelectionReq)
		{
			_CurrentBgAudioClip=SelectAudioClip();
			mfBgAudiotime=_CurrentBgAudioClip.length;
			mfBgaudioLenth=_CurrentBgAudioClip.length;
			_BgAudio.GetComponent<AudioSource>().clip = _CurrentBgAudioClip;
		}
		
		// A "Music" value of 0 means on. Any other value pauses playback and freezes the countdown
		// through mbIsPaused.
		if(PlayerPrefs.GetInt("Music") ==0)
		{
			mbIsPaused=false;
			_BgAudio.GetComponent<AudioSource>().Play();
		}
		else
		{
			mbIsPaused=true;
			_BgAudio.GetComponent<AudioSource>().Pause();
		}
	}
	
	/// <summary>
	/// Each frame moves the volume speed*deltaTime toward the target, a linear fade that stops on
	/// it; e.g. pftime 2 takes 2 seconds from silence to full volume.
	/// </summary>
	public void ChangeVolume(float pfcurrentSound,float pftargetSound,float pftime)
	{
		// Float division, so pftime 0 gives an infinite step and the volume jumps straight to the
		// target.
		float speed =(1/pftime);
		
		mfsound= Mathf.MoveTowards(pfcurrentSound,pftargetSound,(speed*Time.deltaTime));
		transform.gameObject.GetComponent<AudioSource>().volume=mfsound;
		
	}
}
