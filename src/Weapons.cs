using UnityEngine;

/// <summary>
/// One weapon of the player's: its animator hashes, clip, sounds and reload time.
/// </summary>
[System.Serializable]
public class Weapons {

	// Index 0 is the fire trigger and 1 is reload.
	public string[] HashStrings;
	public int[] HashId;
	public int bulletperClip;
	public GameObject Weapon;
	public GameObject Muzzle;
	public AudioClip shootSound;
	public AudioClip ReloadSound;
	public float ReloadTime;
}
