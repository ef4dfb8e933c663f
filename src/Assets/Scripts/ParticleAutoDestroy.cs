using UnityEngine;

/// <summary>
/// Removes the object once its particle system is no longer alive. A looping system is never
/// removed.
/// </summary>
public class ParticleAutoDestroy : MonoBehaviour
{
	ParticleSystem particle;

	private void Awake()
	{
		particle = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	private void Update ()
	{
		if(!particle.IsAlive())
		{
			Destroy(gameObject);
		}
	} 
}
