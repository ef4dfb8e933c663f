/*
 * Swaps one sprite renderer to the skin that matches a map name. Any name not listed falls back to
 * the zombie skin, the same result as zombie_map.
 */
using UnityEngine;

public class SkinsElement : MonoBehaviour {

	public SpriteRenderer current_sprite;

	public Sprite vampire_skin;
	public Sprite forest_skin;
	public Sprite pumpkin_skin;
	public Sprite zombie_skin;
	public Sprite mummy_skin;

	public void InitSkinElement(string _map){
		if(_map == "forest_map"){
			current_sprite.sprite = forest_skin;
		}else if(_map == "mummy_map"){
			current_sprite.sprite = mummy_skin;
		}else if(_map == "pumpkin_map"){
			current_sprite.sprite = pumpkin_skin;
		}else if(_map == "vapire_map"){
			current_sprite.sprite = vampire_skin;
		}else if(_map == "zombie_map"){
			current_sprite.sprite = zombie_skin;
		}else{
			current_sprite.sprite = zombie_skin;
		}
	}
}
