/*
 * Static sound player: Play("X") starts the AudioSource on the child named "SoundX" of the
 * instance stored by Start, and an unknown name does nothing.
 */
using UnityEngine;

public class AudioLogic : MonoBehaviour
{
	private static AudioLogic _instance;
	
	void Start()
	{
		_instance = this;
	}
	
	void Update()
	{
	}
	
	public static void Play(string soundName)
	{
		Transform trAudioSource = _instance.transform.Find("Sound"+soundName);
		if(trAudioSource != null) {
			trAudioSource.GetComponent<AudioSource>().Play();
		}
	}
}
