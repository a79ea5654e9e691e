// The game's audio: music on this object's AudioSource, effects on gamePlayEffectsSource, as the settings allow.
using UnityEngine;

/// <summary>
/// RequireComponent makes sure Awake's GetComponent finds the AudioSource used for music, which is
/// kept apart from gamePlayEffectsSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : SingeltonBase<SoundManager> {

	public AudioListener listener;
	public AudioSource gamePlayEffectsSource;

	/// <summary>
	/// Background tracks, which the Play helpers below put on the music source.
	/// </summary>
	public AudioClip menuBgSound, gamePlayBgSound, danceBarBgSound, dancingBgSound;
	public AudioClip buttonClickSound, levelFailSound, levelSuccessSound, popupSound, vehicleCrashSound, vehicleStartSound;
	public AudioClip iapSuccessSound, applauseSound, waterSplashSound, iapOrUpgradeSuccessSound, coinsAddSound, coinsDeductSound;
	public AudioClip shoutSound, explodeSound, pickAThingSound, tickSound, punchSound, carDoorOpenSound, carDoorCloseSound;
	public AudioClip humanCrySound, ladyHurtSound, ladyShoutingSound, manHurtSound, manShoutingSound;

	AudioSource music;

	void Awake () {
		music = GetComponent<AudioSource> ();
	}

	public void PlaySound () {
		// The switch plays whatever GameManager's current sound state names, so that state must be
		// set before the call; NONE and any state not listed here do nothing.
		switch (GameManager.Instance.GetSoundState ()) {
		case GameManager.SoundState.BUTTONCLICKSOUND: PlaySoundClip (buttonClickSound); break;
		case GameManager.SoundState.LEVELFAILSOUND: PlaySoundClip (levelFailSound); break;
		case GameManager.SoundState.LEVELSUCCESSSOUND:
			// Played on the source, not as a one-shot, so StopLevelCompleteSound can stop it.
			if (UserPrefs.isSound) {
				gamePlayEffectsSource.clip = levelSuccessSound;
				gamePlayEffectsSource.Play ();
			}
			break;
		case GameManager.SoundState.POPUPSOUND: PlaySoundClip (popupSound); break;
		case GameManager.SoundState.VEHICLECRASHSOUND: PlaySoundClip (vehicleCrashSound); break;
		case GameManager.SoundState.VEHICLESTARTSOUND: PlaySoundClip (vehicleStartSound); break;
		// Muting and unmuting effects act on the whole source, so they also silence or restore the
		// level-success clip and any one-shots on it.
		case GameManager.SoundState.MUTESOUND: gamePlayEffectsSource.mute = true; break;
		case GameManager.SoundState.MUTEMUSIC: MuteMusic (); break;
		case GameManager.SoundState.UNMUTESOUND: gamePlayEffectsSource.mute = false; break;
		case GameManager.SoundState.UNMUTEMUSIC: UnMuteMusic (); break;
		case GameManager.SoundState.IAPSUCCESSSOUND: PlaySoundClip (iapSuccessSound); break;
		case GameManager.SoundState.APPLAUSESOUND: PlaySoundClip (applauseSound); break;
		case GameManager.SoundState.WATERSPLASHSOUND: PlaySoundClip (waterSplashSound); break;
		case GameManager.SoundState.IAPORUPGRADESUCCESSSOUND: PlaySoundClip (iapOrUpgradeSuccessSound); break;
		case GameManager.SoundState.COINSADD: PlaySoundClip (coinsAddSound); break;
		case GameManager.SoundState.COINSDEDUCT: PlaySoundClip (coinsDeductSound); break;
		case GameManager.SoundState.SHOUTSOUND: PlaySoundClip (shoutSound); break;
		case GameManager.SoundState.EXPLODE: PlaySoundClip (explodeSound); break;
		case GameManager.SoundState.PICKaTHING: PlaySoundClip (pickAThingSound); break;
		case GameManager.SoundState.NONE: break;
		}
	}

	public void PlaySoundClip (AudioClip clip) {
		// isSound is checked on each play, so turning sound off stops new effects but not those
		// already playing.
		if (UserPrefs.isSound) {
			gamePlayEffectsSource.PlayOneShot (clip);
		}
	}

	public void StopLevelCompleteSound () {
		gamePlayEffectsSource.Stop ();
	}

	void PlayMusic (AudioClip clip) {
		music.clip = clip;
		// Music always starts playing, muted or not, so a later UnMuteMusic makes it audible at
		// its current position rather than from the start.
		music.mute = !UserPrefs.isMusic;
		music.Play ();
	}

	/// <summary>
	/// Each background helper replaces the clip on the music source and plays the new track from
	/// the beginning.
	/// </summary>
	public void PlayMenuBgSound () { PlayMusic (menuBgSound); }
	public void GamePlayBgSound () { PlayMusic (gamePlayBgSound); }
	public void GamePlayDanceBarBgSound () { PlayMusic (danceBarBgSound); }
	public void GamePlayDancingBgSound () { PlayMusic (dancingBgSound); }

	public void MuteMusic () {
		music.mute = true;
	}

	public void UnMuteMusic () {
		// isMusic is read again here, so unmuting brings the music back only if the setting allows
		// it; MuteMusic mutes regardless of the setting.
		music.mute = !UserPrefs.isMusic;
	}

	/// <summary>
	/// These helpers skip the sound state and play their clip directly, while still honouring
	/// isSound.
	/// </summary>
	public void PlayTickSound () { PlaySoundClip (tickSound); }
	public void Play1ShotPickAThing () { PlaySoundClip (pickAThingSound); }
	public void PlayPunchSound () { PlaySoundClip (punchSound); }
	public void PlayCarDoorOpen () { PlaySoundClip (carDoorOpenSound); }
	public void PlayCarDoorClose () { PlaySoundClip (carDoorCloseSound); }
	public void HumanCrySound () { PlaySoundClip (humanCrySound); }
	public void LadyHurt () { PlaySoundClip (ladyHurtSound); }
	public void LadyShouting () { PlaySoundClip (ladyShoutingSound); }
	public void ManHurt () { PlaySoundClip (manHurtSound); }
	public void ManShouting () { PlaySoundClip (manShoutingSound); }
}
