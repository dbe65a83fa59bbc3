/*
 * Plays a looping background clip through the AudioSource on this object from the first frame, and
 * lets other code stop it or ask whether it is still playing.
 */
using UnityEngine;

public class AudioBG : MonoBehaviour {

	public AudioClip backgroundMusic;

    // Start is called before the first frame update
    void Start()
    {
		PlayBackgroundAudio();
    }

	public void PlayBackgroundAudio() {
		gameObject.GetComponent<AudioSource>().clip = backgroundMusic;
		gameObject.GetComponent<AudioSource>().loop = true;
		gameObject.GetComponent<AudioSource>().Play();
	}
	public void StopBackgroundAudio() {
		gameObject.GetComponent<AudioSource>().Stop();
	}
	public bool IsAudioPlaying() {
		return gameObject.GetComponent<AudioSource>().isPlaying;
	}
}
