/*
 * Holds one sprite renderer reference set in the Inspector.
 */
using UnityEngine;

public class BossRipSkins : MonoBehaviour
{

	public SpriteRenderer current_skin_tumb;
}
