/*
 * Provides a scene-wide audio hub. Awake publishes the most recently awakened instance as a static
 * singleton. SoundPlayer components register their AudioSource here by name, and callers then
 * reach a source's SoundPlayer by that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalPlayer : MonoBehaviour {

	private static GlobalPlayer instance;
	public Dictionary<string, AudioSource> audioSources;

	public static GlobalPlayer gInstance () {
		return instance;
	}

	void Awake () {
		instance = this;
		audioSources = new Dictionary<string, AudioSource> ();
	}

	public void addAudioSource(string name, AudioSource audioSource){
		// Dictionary.Add throws if the name is already registered. Each SoundPlayer therefore
		// needs a distinct nameSource.
		audioSources.Add (name, audioSource);
	}

	public void removeAudioSource(string name){
		audioSources.Remove (name);
	}

	public void setRoom(int index){
		// The "walk" source must be registered, or the indexer throws KeyNotFoundException. The
		// index picks one of that player's clips.
		SoundPlayer player = audioSources["walk"].gameObject.GetComponent<SoundPlayer>();
		player.setClip(index);
	}

	public void play(string source, int index){
		SoundPlayer player = audioSources[source].gameObject.GetComponent<SoundPlayer>();
		player.startPlaying(index);
	}

	public void playClip(AudioClip clip){
		// Questions, answers and end sounds all share the "man" source, so starting one clip
		// replaces whatever that source was playing.
		SoundPlayer player = audioSources["man"].gameObject.GetComponent<SoundPlayer>();
		player.playClip(clip);
	}
	
	public void stop(string source){
		SoundPlayer player = audioSources[source].gameObject.GetComponent<SoundPlayer>();
		player.stopPlaying();
	}


	// Update is called once per frame
	void Update () {
	
	}
}
