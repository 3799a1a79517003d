/*
 * Drives looping audio layers from two normalized inputs, weight and speed. UpdateSounds clamps
 * both inputs and turns them into a target pitch and volume for each Set, then calls that Set's
 * Update. Other code calls UpdateSounds, or this component's own Update does when
 * controlledExternally is false. Each Set's Update fades toward its target and starts, stops or
 * retunes its AudioSources. Weight crossfades between adjacent sets in array order, while speed
 * picks the pitch within each set's range.
 */
using UnityEngine;
using System;

[Serializable]
public class LoopingSound : MonoBehaviour {
	
	
	[Serializable]
	public class Set{
		public MinRangeFloat pitchRange = new MinRangeFloat(0.7f, 1.2f);
		[ReadOnly]
		public float pitch = 1.0f;
		[ReadOnly]
		public float volume = 1.0f;
		[Range(0.0f, 1.0f)]
		public float volumeModifier;
		public bool adjustPitch;
		public bool volumeWithSpeed;
		public bool lerpVolume;
		public float lerpSpeed;
		private float currentVolume;
		
		public AudioSource[] sounds;
		
		public void Update(){
			// Unscaled time keeps the fade moving even while Time.timeScale is zero.
			currentVolume = (lerpVolume) ? Mathf.Lerp(currentVolume, volume, Time.unscaledDeltaTime * lerpSpeed) : volume;
			for (int i = 0; i < sounds.Length; i++) {
				// Zero or negative volumes, which the crossfade in UpdateSounds produces for
				// distant sets, stop the source instead of playing it silently.
				if(currentVolume <= 0.0f && sounds[i].isPlaying){
					sounds[i].Stop();
				}
				else if(currentVolume > 0.0f){
					if(!sounds[i].isPlaying){
						sounds[i].Play ();
					}
					sounds[i].volume = currentVolume;
					if(adjustPitch){
						sounds[i].pitch = pitch;
					}
				}
			}
			
		}
		public void Stop(){
			
			currentVolume = 0.0f;
			
			for (int i = 0; i < sounds.Length; i++) {
				if(sounds[i].isPlaying){
					sounds[i].Stop();
					sounds[i].volume = 0.0f;
				}
			}
		}
	}
	
	[Range(0.0f, 1.0f)]
	public float weight;
	
	[Range(0.0f, 1.0f)]
	public float speed;
	
	public bool playing;
	
	public bool timeScaleAffectsPitch;
	public bool timeScaleAffectsVolume;
	
	public Set[] soundSets;
	
	public bool controlledExternally = true;
	
	
	public void UpdateSounds(float newWeight, float newSpeed){
		
		weight = Mathf.Clamp01(newWeight);
		speed = Mathf.Clamp01(newSpeed);
		
		for (int i = 0; i < soundSets.Length; i++) {
			
			if(playing && Singleton<AudioManager>.Instance.soundOn){
				
				// Rounds speed to two decimals, so 0.456 becomes 0.46 before picking the pitch.
				float soundSpeed = Mathf.Round (speed * 100f) / 100f;
				soundSets[i].pitch = soundSets[i].pitchRange.Lerp( soundSpeed );
				
				if(timeScaleAffectsPitch){
					soundSets[i].pitch *= Time.timeScale;
				}
				
				// Sets sit evenly along 0..1 of weight. With three sets and weight 0.25, set 0
				// gets 0.5, set 1 gets 0.5 and set 2 gets -0.5, which its Update treats as silent.
				// With a single set the comparison is false and the base volume is 1.
				soundSets[i].volume = (weight < (1f / (soundSets.Length - 1) * i)) ? weight * (soundSets.Length - 1) + (1 - i) : (-weight * (soundSets.Length - 1)) + i + 1;
				
				soundSets[i].volume *= soundSets[i].volumeModifier;
				
				if(soundSets[i].volumeWithSpeed){
					soundSets[i].volume *= speed;
				}
				
				if(timeScaleAffectsVolume){
					soundSets[i].volume *= Time.timeScale;
				}
			}
			else{
				soundSets[i].volume = 0.0f;
			}
			
			soundSets[i].Update();
			
		}
		
	}
	
	public void Update(){
		
		if(!controlledExternally){
			UpdateSounds(weight, speed);
		}
		
	}
}
