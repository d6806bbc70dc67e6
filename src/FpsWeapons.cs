/*
 * Turns UI button callbacks into firing and reloading: the buttons set fpsFireState, and Update
 * acts on it. A shot casts the crosshair ray, plays an animation and a sound, spends a bullet and
 * clears boolDelay until FireDelay sets it again. A reload blocks input through isLoadingWeapon
 * until WaitForReload refills the clip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FpsWeapons : MonoBehaviour
{
	public enum FpsFireState { FIRE,RELOAD,EMPTY}
	public FpsFireState fpsFireState;



	Weapons CurrentWeapon;
	[SerializeField]
	public Weapons[] WeaponList;
	[SerializeField]
	public Crosshair crosshair;
	public Transform audioSource;
	public bool boolDelay;
	public float delayTime;
	public bool isLoadingWeapon;
	public Text txtBullet;
	public Button aim;

	void Start()
	{
		// Only the first list entry is used; HashId[0] is its fire trigger and HashId[1] its
		// reload trigger.
		CurrentWeapon = WeaponList[0];
		CurrentWeapon.HashId[0] = Animator.StringToHash(CurrentWeapon.HashStrings[0]);
		CurrentWeapon.HashId[1] = Animator.StringToHash(CurrentWeapon.HashStrings[1]);
	}

	void Update()
	{
		if(!isLoadingWeapon)
		{
			if(fpsFireState == FpsFireState.FIRE)
			{
				if(CurrentWeapon.bulletperClip>0)
				{
					// Only FireDelay sets boolDelay back to true, so it must start true in the
					// inspector or no shot ever fires.
					if(boolDelay)
					{
						crosshair.HitEnemy();
						CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[0]);
						audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.shootSound,1);
						StartCoroutine(FireDelay(delayTime));
						CurrentWeapon.bulletperClip--;
						txtBullet.text = CurrentWeapon.bulletperClip.ToString();
						boolDelay = false;

					}
				}

			}
			else if(fpsFireState == FpsFireState.RELOAD)
			{
				CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[1]);
				audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.ReloadSound,1);
				isLoadingWeapon = true;
				// Switching to EMPTY at once stops the reload from starting again next frame.
				fpsFireState = FpsFireState.EMPTY;
				StartCoroutine(WaitForReload());
			}
		}
	}
	public void ShootPointerDown()
	{
		fpsFireState = FpsFireState.FIRE;
	}
	public void ShootPointerUp()
	{
		fpsFireState = FpsFireState.EMPTY;
	}
	public void ReloadPointerDown()
	{
		aim.interactable = false;
		fpsFireState = FpsFireState.RELOAD;
	}

	//gun
	IEnumerator FireDelay(float time)
	{
		CurrentWeapon.Muzzle.SetActive(true);

		yield return new WaitForSeconds(time);
		CurrentWeapon.Muzzle.SetActive(false);

		boolDelay = true;
	}

	IEnumerator WaitForReload()
	{
		yield return new WaitForSeconds(CurrentWeapon.ReloadTime);
		CurrentWeapon.bulletperClip =99;
		txtBullet.text = CurrentWeapon.bulletperClip.ToString();
		isLoadingWeapon = false;
		aim.interactable = true;
	}
}
