/*
 * Keeps a table of GameObjects, each carrying an AudioSource, keyed by an enum-like value and
 * parented under one root object that also holds the SoundFading component used for fades.
 * Initialize must run first because it creates the dictionary that isValid checks, and most
 * members return early until then; Destroy stops, unloads and drops everything. Playback calls
 * also need isActive. A sound's final volume is the master volume times the per-sound multiplier
 * given to Add. SetActive stops all sources and clears fades before it switches the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class TSoundManager<ESound> where ESound : struct, System.IComparable, System.IConvertible, System.IFormattable
{
	/// <summary>
	/// Pairs a created GameObject with its AudioSource and per-sound volume multiplier; audio is
	/// fetched once here, so it is the first AudioSource found on the object.
	/// </summary>
	protected class SoundInfo
	{
		public GameObject sound { get; private set; }
		public AudioSource audio { get; private set; }
		public float volume { get; private set; }

		public SoundInfo(GameObject snd, float volume)
		{
			sound = snd;
			audio = snd.GetComponent<AudioSource>();
			this.volume = volume;
		}
	}

	protected Dictionary<ESound, SoundInfo> sounds { get; private set; }
	protected SoundFading fading { get; private set; }

	public GameObject goRoot { get; private set; }
	public float volume { get; private set; }
	public bool active { get; private set; }

	public bool isValid            { get { return (sounds != null); } }
	public bool isActive           { get { return (active && isValid); } }

	public bool Initialize(GameObject root, IEqualityComparer<ESound> comparer = null)
	{
		// A null comparer makes the dictionary use the default equality comparer for ESound.
		sounds = new Dictionary<ESound, SoundInfo>(comparer);
		goRoot = root;

		// Without a given root, a new GameObject named "SND" becomes the parent of every sound.
		if (goRoot == null)
			goRoot = new GameObject("SND");

		// An existing SoundFading on the root is reused, so adding a second one is avoided.
		fading = goRoot.GetComponent<SoundFading>();

		if (fading == null)
			fading = goRoot.AddComponent<SoundFading>();

		volume = 1.0f;
		active = true;

		return true;
	}

	public void Destroy()
	{
		// StopAll runs with no fade time, so sources stop at once, and then each clip's audio data
		// is unloaded.
		goRoot = null;

		if (sounds != null)
		{
			StopAll();

			foreach (var S in sounds)
			{
				AudioClip clip = S.Value.audio.clip;

				if (clip)
					clip.UnloadAudioData();
			}

			sounds.Clear();
			sounds = null;
		}

		if (fading != null)
		{
			fading.Clear();
			fading = null;
		}
	}

	public void Add(ESound eSound, AudioClip clip, float volume = 1.0f, bool IsLoop = false)
	{
		GameObject snd = null;

		if (isValid == false)
			return;

		// A new key gets a fresh GameObject named after the key, and a new AudioSource is added to
		// it below.
		if (sounds.ContainsKey(eSound))
			snd = sounds[eSound].sound;
		else
			snd = new GameObject(eSound.ToString());

		if (snd != null)
		{
			AudioSource audio = snd.AddComponent<AudioSource>();

			audio.playOnAwake = false;

			// With a null clip the source exists but stays silent, because Play returns early
			// until ApplyClip sets a clip.
			if (clip != null)
			{
				audio.clip = clip;
				audio.loop = IsLoop;
			}

			Attach(snd, goRoot);
		}

		sounds.Add(eSound, new SoundInfo(snd, volume));
	}

	public void Remove(ESound eSound)
	{
		if (isValid == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		// Only the table entry is dropped; the GameObject and its AudioSource are left in the
		// scene.
		sounds.Remove(eSound);
	}

	public void Attach(GameObject sound, GameObject attach)
	{
		if (sound == null)
			return;

		if (attach == null)
			return;

		// The sound takes the layer of its new parent and is reset to that parent's local origin
		// with unit scale.
		if (sound.layer != attach.layer)
			sound.layer = attach.layer;

		sound.transform.parent = attach.transform;

		sound.transform.localPosition = Vector3.zero;
		sound.transform.localRotation = Quaternion.identity;
		sound.transform.localScale = Vector3.one;
	}

	public void Attach(ESound eSound, GameObject attach)
	{
		if (isValid == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		Attach(info.sound, attach);
	}

	public void Detach(ESound eSound, bool attachRoot = true)
	{
		if (isValid == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		// True returns the sound to goRoot; false unparents it to the scene root.
		if (attachRoot)
			Attach(info.sound, goRoot);
		else
			info.sound.transform.parent = null;
	}

	public void ApplyClip(ESound eSound, AudioClip clip)
	{
		if (isValid == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		info.audio.clip = clip;
	}

	public void ApplyLoop(ESound eSound, bool loop)
	{
		if (isValid == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		info.audio.loop = loop;
	}

	public bool IsPlaying(ESound eSound)
	{
		if (isActive == false)
			return false;

		if (sounds.ContainsKey(eSound) == false)
			return false;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return false;

		return info.audio.isPlaying;
	}

	public void Play(ESound eSound, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
	{
		if (isActive == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		if (forcePlay == false && info.audio.isPlaying)
			return;

		if (info.audio.clip == null)
			return;

		// The source starts at zero volume and FadeIn receives the target and a rate of target
		// over fadeTime; for example, master 0.8 times per-sound 0.5 gives a target of 0.4, and
		// with fadeTime 2 the rate is 0.2.
		if (0.0f < fadeTime)
		{
			info.audio.volume = 0.0f;

			if (0.0f < delayTime)
				info.audio.PlayDelayed(delayTime);
			else
				info.audio.Play();

			fading.FadeIn(info.audio, volume * info.volume, volume * info.volume / fadeTime);
		}
		else
		{
			info.audio.volume = volume * info.volume;

			if (0.0f < delayTime)
				info.audio.PlayDelayed(delayTime);
			else
				info.audio.Play();
		}
	}

	/// <summary>
	/// The volume parameter hides the master volume property, so this overload multiplies the
	/// per-sound volume by the argument instead of the master value.
	/// </summary>
	public void Play(ESound eSound, float volume, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
	{
		if (isActive == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		if (forcePlay == false && info.audio.isPlaying)
			return;

		if (info.audio.clip == null)
			return;

		if (0.0f < fadeTime)
		{
			info.audio.volume = 0.0f;

			if (0.0f < delayTime)
				info.audio.PlayDelayed(delayTime);
			else
				info.audio.Play();

			fading.FadeIn(info.audio, volume * info.volume, volume * info.volume / fadeTime);
		}
		else
		{
			info.audio.volume = volume * info.volume;

			if (0.0f < delayTime)
				info.audio.PlayDelayed(delayTime);
			else
				info.audio.Play();
		}
	}

	public void Stop(ESound eSound, float fadeTime = 0)
	{
		if (isActive == false)
			return;

		if (sounds.ContainsKey(eSound) == false)
			return;

		SoundInfo info = sounds[eSound];

		if (info == null)
			return;

		// FadeOut gets a target of zero and the fade time itself, not a rate as FadeIn does.
		if (0.0f < fadeTime)
			fading.FadeOut(info.audio, 0.0f, fadeTime);
		else
			info.audio.Stop();
	}

	public void StopAll(float fadeTime = 0)
	{
		if (isActive == false)
			return;

		foreach (KeyValuePair<ESound, SoundInfo> S in sounds)
		{
			if (0.0f < fadeTime)
				fading.FadeOut(S.Value.audio, 0.0f, fadeTime);
			else
				S.Value.audio.Stop();
		}
	}

	public void Pause()
	{
		if (isActive == false)
			return;

		foreach (KeyValuePair<ESound, SoundInfo> S in sounds)
		{
			if (S.Value == null)
				continue;

			S.Value.audio.Pause();
		}
	}

	public void UnPause()
	{
		if (isActive == false)
			return;

		foreach (KeyValuePair<ESound, SoundInfo> S in sounds)
		{
			if (S.Value == null)
				continue;

			S.Value.audio.UnPause();
		}
	}

	/// <summary>
	/// Clears the fader and then stops every source immediately, whereas StopAll may pass sources
	/// to the fader.
	/// </summary>
	public void Break()
	{
		if (isActive == false)
			return;

		fading.Clear();

		foreach (KeyValuePair<ESound, SoundInfo> S in sounds)
		{
			if (S.Value == null)
				continue;

			S.Value.audio.Stop();
		}
	}

	public void SetVolume(float value)
	{
		// Only playing sources are updated here, such as master 1 to 0.5 turning per-sound 0.6
		// into 0.3; idle sources get the new level when Play next sets their volume.
		if (volume == value)
			return;

		volume = value;

		foreach (KeyValuePair<ESound, SoundInfo> S in sounds)
		{
			if (S.Value == null)
				continue;

			if (S.Value.audio.isPlaying == false)
				continue;

			S.Value.audio.volume = S.Value.volume * volume;
		}
	}

	public void SetActive(bool value)
	{
		// Break runs before the flag changes because it returns early once inactive, so switching
		// off stops all sounds.
		Break();
		active = value;
	}
}
