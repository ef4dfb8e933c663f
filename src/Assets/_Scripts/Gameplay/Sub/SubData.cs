/*
 * Plain holder of inspector-set renderer, sprite and particle references, with no logic of its
 * own.
 */
using UnityEngine;

public class SubData : MonoBehaviour {

	public SpriteRenderer ice_renderer;
	public Sprite ice_crash;

	public ParticleSystem particles_crash;
	public ParticleSystem particles_dead;
}
