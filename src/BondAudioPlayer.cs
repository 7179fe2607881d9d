/*
 * Plays game sounds through a static Instance set in Awake, which loads every asset under
 * Resources/Sounds into a name-keyed table. The play methods accept only clips whose name is in
 * that table, and they play the stored clip. One-shots share one source and unnamed loops share a
 * second, while each named loop gets its own child object keyed by its postfix. A delayed loop
 * waits in three fields until the countdown in Update ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent( typeof( AudioSource ) )]
public class BondAudioPlayer : MonoBehaviour 
{
	public static BondAudioPlayer Instance;
	public AudioSource oneShotSoundsSource;
	public AudioSource loopSoundSource;
	public AudioSource[] sources;

	private float delayedLoopPlay;
	private AudioClip delayedLoopClip;
	private AudioClip delayedClip;
	private bool canStop;
	
	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();


	void Awake()
	{
		Instance = this;
		GetAllSounds();
	}
	
	void Start () 
	{

	}

	void Update () 
	{
		// For example, a delay of 1.5 at 60 fps reaches zero after about 90 frames, and then the
		// clip starts on the shared loop source.
		if (delayedLoopPlay > 0)
		{
			if (canStop)
			{
				delayedLoopPlay -= Time.deltaTime;
				if (delayedLoopPlay <= 0)
				{
					delayedLoopPlay = 0;
					PlayLoopSound(delayedLoopClip);
				}
			}
		}
	}

	#region public functions
	void GetAllSounds()
	{
		// Each asset is cast to AudioClip and added by name; Dictionary.Add throws if two clips
		// share a name.
		Object[] sClips = Resources.LoadAll("Sounds");
		if (sClips.Length > 0)
		{
			foreach (Object obj in sClips)
			{
				AudioClip clip = (AudioClip)obj;
				sounds.Add(clip.name, clip);
			}
		}
		else
		{
			Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
		}
	}

	/// <summary>
	/// Used to play one-shot clip
	/// </summary>
	/// <param name="clip"> AudioClip which is needed to play</param>
	public void PlaySound(AudioClip clip)
	{
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				// A new one-shot is dropped, not queued, while an earlier one is still playing.
				if (!oneShotSoundsSource.isPlaying)
				{
					oneShotSoundsSource.PlayOneShot(sounds[clip.name]);
				}
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		}
		else
		{
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	/// <summary>
	/// Used to play loop clip
	/// </summary>
	/// <param name="clip"> AudioClip which is needed to play as loop</param>
	/// <param name="delay"> Delay to next identical looping sound play</param>
	/// <param name="postfix"> Identify loop instance by uneque name</param>
	public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
	{
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				// With no delay, an empty postfix uses the shared loop source and leaves a loop
				// that is already running untouched; a postfix that is already tracked is ignored.
				if (delay == 0)
				{
					if (postfix == string.Empty)
					{
						if (!loopSoundSource.isPlaying)
						{
							loopSoundSource.clip = sounds[clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play();
						}
					}
					else if (!loopObjectsList.ContainsKey(postfix))
					{
						CreateLoopObject(clip, postfix);
					}
				}
				else
				{
					// A later call overwrites the pending clip. The postfix is not stored, and a
					// negative delay never passes the check in Update, so that clip never plays.
					delayedLoopPlay = delay;
					delayedLoopClip = clip;
					canStop = true;
				}
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		}
		else 
		{
			Debug.LogWarning("Audioclip not attached to script"); 
		}
	}

	private void CreateLoopObject(AudioClip clip, string postfix)
	{
		GameObject go = new GameObject();
		go.transform.parent = this.transform;
		go.AddComponent<AudioSource>();
		go.name = "LoopSoundObject_" + postfix;
		go.GetComponent<AudioSource>().clip = sounds[clip.name];
		go.GetComponent<AudioSource>().loop = true;
		go.GetComponent<AudioSource>().Play();
		loopObjectsList.Add(postfix, go);
	}

	public void StopLoopSound(string postfix = "")
	{
		// An empty postfix also cancels a pending delayed loop; an unknown postfix does nothing.
		if (postfix == string.Empty)
		{
			loopSoundSource.Stop();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			StopDelayedSound();
		}
		else
		{
			if (loopObjectsList.ContainsKey(postfix))
			{
				Destroy(loopObjectsList[postfix].gameObject);
				loopObjectsList.Remove(postfix);
			}
		}
	}

	private void StopDelayedSound()
	{
		if (canStop)
		{
			canStop = false;
			delayedLoopPlay = 0;
			delayedLoopClip = null;
		}
	}

	public void MuteSounds(bool flag)
	{
		foreach (AudioSource source in sources)
		{
			source.mute = flag;
		}
	}

	public void SetLoopPitch(float value)
	{
		loopSoundSource.pitch = value;
	}
	
	public void SetLoopVolume(float value)
	{
		loopSoundSource.volume = value;
		// Unlike pitch, volume also reaches every named loop object.
		if (loopObjectsList.Count > 0)
		{
			foreach (GameObject go in loopObjectsList.Values)
			{
				go.GetComponent<AudioSource>().volume = value;
			}
		}
	}
	#endregion
}
