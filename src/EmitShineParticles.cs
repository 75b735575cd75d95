/*
 * Awake stores the component in Instance; EmitTheParticles plays its shine system.
 */
using UnityEngine;

public class EmitShineParticles : MonoBehaviour
{
	public static EmitShineParticles Instance;
	public ParticleSystem shine;

	void Awake()
	{
		Instance = this;
	}

	public void EmitTheParticles()
	{
		shine.Play ();
	}
}
