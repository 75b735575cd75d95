/*
 * Awake stores the component in Instance; PlayButtonClickSound plays its buttonClick source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	public AudioSource buttonClick;

	void Awake()
	{
		Instance = this;
	}

	public void PlayButtonClickSound()
	{
		buttonClick.Play ();
	}
}
