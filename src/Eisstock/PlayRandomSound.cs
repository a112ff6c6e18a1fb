/*
 * Plays a randomly chosen clip from sounds through an AudioSource it adds itself, waiting a random
 * time between minTime and maxTime before each one.
 */
using UnityEngine;

public class PlayRandomSound : MonoBehaviour 
{
public AudioClip[] sounds;
private AudioSource source;
public float volume = 1.0f;
public float maxTime = 3.0f;
public float minTime = 0.0f;
private float Timer = 0.0f;

// Use this for initialization
void Start () 
{
	source = gameObject.AddComponent<AudioSource>();
	source.volume = volume;
	Timer = Random.Range(minTime,maxTime);
}

void FixedUpdate () 
{
	Timer -= Time.fixedDeltaTime;
	if(Timer <= 0)
	{
		// The int overload excludes the upper bound, so the index stays within sounds.
		int RandomSound = Random.Range(0,sounds.Length);
		source.PlayOneShot(sounds[RandomSound]);
		Timer = Random.Range(minTime,maxTime);
	}
}
}
