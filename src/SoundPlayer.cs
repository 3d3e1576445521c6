/*
 * Wraps this object's AudioSource. At Start it registers under nameSource with GlobalPlayer, which
 * is safe because GlobalPlayer sets its instance in Awake. It unregisters on destroy. Callers
 * choose clips by index or pass one in directly.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioClip[] audioClips;
	private AudioSource audioSource;
	public string nameSource;

	// Use this for initialization
	void Start () {

		GlobalPlayer.gInstance ().addAudioSource (nameSource, gameObject.audio);
	}

	void OnDestroy(){
		GlobalPlayer.gInstance ().removeAudioSource (nameSource);
	}

	public void setClip(int index){
		// The index must be within audioClips, or the array access throws.
		gameObject.audio.clip = audioClips [index];
	}
	
	public void startPlaying(int index){
		// The index is not used: this plays whatever clip was last assigned.
		gameObject.audio.Play();
	}

	public void play(){
		audio.Play();
	}

	public void playClip(AudioClip audioClip){
		// The passed clip stays assigned afterwards, so later startPlaying calls replay it.
		gameObject.audio.clip = audioClip;
		gameObject.audio.Play();
	}

	public void stopPlaying(){
		gameObject.audio.Stop();
	}
	// Update is called once per frame
	void Update () {
	
	}

}
