/*
 * Keeps one persistent audio object that other scripts reach through Instance. Background tracks
 * play on the AudioSource attached to the same GameObject, and short effects go through
 * NGUITools.PlaySound. Both play methods first check the music or sound flag in GlobalVar, so
 * toggling those flags changes what later calls do.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip homeBGM;
	public AudioClip inGameBGM;
	public AudioClip endMelody;
	
	public AudioClip flashSfx;
	public AudioClip buttonSfx;
	public AudioClip buttonBadSfx;
	
	public AudioClip star1Sfx;
	public AudioClip star2Sfx;
	public AudioClip star3Sfx;
	public AudioClip glassSfx;
	public AudioClip newLevelSfx;	

	/// <summary>
	/// Set by the first instance to wake. Later copies destroy themselves in Awake, so Instance
	/// keeps pointing at the first one.
	/// </summary>
	private static AudioManager instance = null;
	public static AudioManager Instance {
		get {
			return instance;
		}
	}

	private void Awake(){
		if(instance != null && instance != this) {
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Returns early when the requested track is already the source's clip, matched by clip name,
	/// and is still playing, so asking for the same music again does not restart it. The two
	/// background tracks loop, while endMelody plays once.
	/// </summary>
	public void playMusic(GlobalEnums.enumMusic audioId){
		// With music off, the clip is cleared instead, the same step stopMusic takes.
		if(!GlobalVar.Instance.musicActivated){
			GetComponent<AudioSource>().clip = null;
			return;
		}
		switch(audioId){
			case GlobalEnums.enumMusic.inGameBGM:
				if(GetComponent<AudioSource>().clip != null && GetComponent<AudioSource>().clip.name == inGameBGM.name && GetComponent<AudioSource>().isPlaying){
					return;
				}
				GetComponent<AudioSource>().enabled = true;
				GetComponent<AudioSource>().clip = inGameBGM;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
				break;
			case GlobalEnums.enumMusic.homeBGM:
				if(GetComponent<AudioSource>().clip != null && GetComponent<AudioSource>().clip.name == homeBGM.name && GetComponent<AudioSource>().isPlaying){
					return;
				}
				GetComponent<AudioSource>().enabled = true;
				GetComponent<AudioSource>().clip = homeBGM;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
				break;
			case GlobalEnums.enumMusic.endMelody:
				if(GetComponent<AudioSource>().clip != null && GetComponent<AudioSource>().clip.name == endMelody.name && GetComponent<AudioSource>().isPlaying){
					return;
				}
				GetComponent<AudioSource>().enabled = true;
				GetComponent<AudioSource>().clip = endMelody;
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().Play();
				break;
		}
	}
	
	public void stopMusic(){
		GetComponent<AudioSource>().clip = null;
	}
	
	/// <summary>
	/// Plays nothing when sound is off. Enum values without a case here are ignored.
	/// </summary>
	public void playSound(GlobalEnums.enumSound audioId){
		
		if(!GlobalVar.Instance.soundActivated){
			return;
		}
		switch(audioId){
			case GlobalEnums.enumSound.flash:
				NGUITools.PlaySound(flashSfx);
				break;
			case GlobalEnums.enumSound.button:
				NGUITools.PlaySound(buttonSfx);
				break;
			case GlobalEnums.enumSound.star1:
				NGUITools.PlaySound(star1Sfx);
				break;
			case GlobalEnums.enumSound.star2:
				NGUITools.PlaySound(star2Sfx);
				break;
			case GlobalEnums.enumSound.star3:
				NGUITools.PlaySound(star3Sfx);
				break;
			case GlobalEnums.enumSound.glass:
				NGUITools.PlaySound(glassSfx);
				break;
			case GlobalEnums.enumSound.buttonbad:
				NGUITools.PlaySound(buttonBadSfx);
				break;
			case GlobalEnums.enumSound.newLevel:
				NGUITools.PlaySound(newLevelSfx);
				break;
		}
	}
	
}
