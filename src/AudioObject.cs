using UnityEngine;

/// <summary>
/// A handle to a named sound that AudioManager is playing or about to play. Setting pitch changes
/// it live; the sound follows its target Transform while it plays.
/// </summary>
public class AudioObject {
	public string name;
	public AudioSource source;
	public Transform target;
	public float volume;
	public float delay;	// real seconds left before it starts
	public bool started;

	public float pitch {
		get { return source.pitch; }
		set { source.pitch = value; }
	}

	public AudioObject(string name, AudioSource source, float volume, Transform target, float delay) {
		this.name = name;
		this.source = source;
		this.volume = volume;
		this.target = target;
		this.delay = delay;
		source.pitch = 1;
	}

	public void Play() {
		started = true;
		Follow();
		source.volume = volume;
		source.Play();
	}

	public void Follow() {
		if (target != null) {
			source.transform.position = target.position;
		}
	}
}
