/*
 * Handles audio. At start it sets the mute button sprite from the global listener volume. It
 * toggles global mute and plays clips on the main camera's AudioSource, either at once or after a
 * delay, or as one-shot clips at the camera position. With _swapSounds set, it starts a random
 * track at start, avoiding the one stored in PlayerPrefs as last played.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoundTools : MonoBehaviour 
{
	
	public GameObject soundButton;
	public Sprite buttonOn;
	public Sprite buttonOff;
	private bool Ismuted;
	
	public bool _swapSounds;
	[Tooltip("Musica aleatórias no inicio do jogo")]
	[SerializeField]	private AudioClip[] _soundsToSwap;

	private System.Collections.Generic.List<AudioClip> _soundsList;


	private void Start ()
	{
		if (AudioListener.volume == 0)
		{
			Ismuted = true;
			if(soundButton)
				soundButton.GetComponent<Image>().sprite = buttonOff;
		} else
		{
			Ismuted = false;
			if(soundButton)
				soundButton.GetComponent<Image>().sprite = buttonOn;
		}

		if (_swapSounds)
		{
			PlayRandomSound();
		}		
	}


	public void PlayRandomSound()
	{
		int lastSongIndex = PlayerPrefs.GetInt("LastSongIndex");
		
		_soundsList = new System.Collections.Generic.List<AudioClip>(_soundsToSwap);
	
		// Drops the last played clip so the pick differs from it. With no stored index, GetInt
		// gives 0, so the first clip is excluded on the first run.
		_soundsList.Remove(_soundsToSwap[lastSongIndex]);
		
		int i = UnityEngine.Random.Range(0, _soundsList.Count);
		AudioClip song = _soundsList[ i ];	

		PlaySoundAtCamera (song);

		// Maps the chosen clip back to its index in the full array, by name, for saving.
		for (int j = 0; j < _soundsToSwap.Length; j++) 
		{
			if(_soundsToSwap[j].name == song.name){lastSongIndex=j;}
		}
		PlayerPrefs.SetInt("LastSongIndex", lastSongIndex);
	}

	void Update ()
	{
	}

	public void PlaySoundAtCamera (AudioClip aAudio)
	{
		// Setting the clip and calling Play replaces whatever this camera source is currently
		// playing.
		Camera.main.GetComponent<AudioSource>().clip = aAudio;
		Camera.main.GetComponent<AudioSource>().Play();
	}

	public void PlaySoundAtCamera (AudioClip aAudio , float delay)
	{
		StartCoroutine(SoundAtCameraByTime(aAudio, delay));
	}

	IEnumerator SoundAtCameraByTime(AudioClip aAudio , float delay)
	{
		yield return new WaitForSeconds(delay);
		Camera.main.GetComponent<AudioSource>().clip = aAudio;
		Camera.main.GetComponent<AudioSource>().Play();
	}


	public void PlaySound (AudioClip SoundFX)
	{
		AudioSource.PlayClipAtPoint(SoundFX, Camera.main.transform.position);
	}
	
	/// <summary>
	/// Toggles the global volume between 0 and 1 and swaps the button sprite to match.
	/// </summary>
	public void Mute()
	{
		if(!Ismuted)
		{
			AudioListener.volume = 0;
			Ismuted=true;
			soundButton.GetComponent<Image>().sprite = buttonOff;
		}
		else
		{
			AudioListener.volume = 1;
			Ismuted=false;
			soundButton.GetComponent<Image>().sprite = buttonOn;
		}
	}
	
	public bool GetMutedState ()
	{
		return Ismuted;
	}
	
}
