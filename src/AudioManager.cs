using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's named sounds. Which sounds exist comes from the inspector list: each name has
/// its own AudioSource, so playing a name again restarts it. A name that is not in the list, or any
/// sound while soundOn is off, plays nothing and gives null. Delays count real time, so a sound
/// still starts while the game is paused.
/// </summary>
public class AudioManager : Singleton<AudioManager> {

	[System.Serializable]
	public class Sound {
		public string name;
		public AudioSource source;
		[Range(0, 1)]
		public float volume = 1;
	}

	public Sound[] sounds;
	public AudioSource music;

	public bool soundOn = true;
	public bool musicOn = true;
	// The music starts with the first run, or at once when set before (the scripted events do).
	public bool musicStarted;

	List<AudioObject> playing = new List<AudioObject>();

	public AudioObject PlaySound(string name, float scale = 1, Transform target = null, float delay = 0) {
		if (!soundOn) return null;

		Sound sound = null;
		for (int i = 0; i < sounds.Length; i++) {
			if (sounds[i].name == name) {
				sound = sounds[i];
				break;
			}
		}
		if (sound == null) return null;

		RemoveSound(name, false);
		AudioObject audioObject = new AudioObject(name, sound.source, sound.volume * scale, target, delay);
		if (delay <= 0) {
			audioObject.Play();
		}
		playing.Add(audioObject);
		return audioObject;
	}

	public AudioObject PlaySound(string name, Vector3 worldPosition) {
		AudioObject audioObject = PlaySound(name);
		if (audioObject != null) {
			audioObject.source.transform.position = worldPosition;
		}
		return audioObject;
	}

	/// <summary>
	/// Stops every playing or waiting sound of that name; nothing happens when none plays.
	/// </summary>
	public void StopSound(string name) {
		RemoveSound(name, true);
	}

	void RemoveSound(string name, bool stop) {
		for (int i = playing.Count - 1; i >= 0; i--) {
			if (playing[i].name == name) {
				if (stop && playing[i].started) playing[i].source.Stop();
				playing.RemoveAt(i);
			}
		}
	}

	void Update() {
		for (int i = playing.Count - 1; i >= 0; i--) {
			AudioObject audioObject = playing[i];
			if (!soundOn) {
				if (audioObject.started) audioObject.source.Stop();
				playing.RemoveAt(i);
			} else if (!audioObject.started) {
				audioObject.delay -= Time.unscaledDeltaTime;
				if (audioObject.delay <= 0) audioObject.Play();
			} else if (audioObject.source.isPlaying) {
				audioObject.Follow();
			} else {
				playing.RemoveAt(i);
			}
		}

		if (music != null) {
			bool play = musicStarted && musicOn;
			if (play && !music.isPlaying) {
				music.Play();
			} else if (!play && music.isPlaying) {
				music.Stop();
			}
		}
	}
}
