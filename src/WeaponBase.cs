using UnityEngine;

/// <summary>
/// Base of the launchers and of the seeking projectiles that they fire: who fired, what is locked,
/// which object spins on a shot, which tags can be locked, and whether projectiles are pushed by force.
/// </summary>
public class WeaponBase : MonoBehaviour {

	[HideInInspector]
	public GameObject Owner;
	[HideInInspector]
	public GameObject Target;
	public GameObject TorqueObject;
	public Vector3 TorqueSpeedAxis;
	public string[] TargetTag;
	public bool RigidbodyProjectile;
}
