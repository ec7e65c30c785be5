using UnityEngine;

/// <summary>
/// Base of what a projectile deals: the launcher's owner (set by WeaponLauncher) and the damage
/// amount (read by enemy_controller).
/// </summary>
public class DamageBase : MonoBehaviour {

	[HideInInspector]
	public GameObject Owner;
	public int Damage = 20;
}
