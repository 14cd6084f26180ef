using UnityEngine;

/// <summary>
/// Plays the table tennis serve and stroke sounds on its audio source.
/// </summary>
public class PingPongSoundScapeManager : MonoBehaviour
{
	public static PingPongSoundScapeManager manager;
	
	public AudioSource audioSource;
	public AudioClip clipServe;
	public AudioClip clipShoot;
	
	void Awake()
	{
		manager = this;
	}
	
	public void Serve()
	{
		audioSource.PlayOneShot(clipServe);
	}
	
	public void Shoot()
	{
		audioSource.PlayOneShot(clipShoot);
	}
}
