using UnityEngine;

/// <summary>
/// On bullets and rockets. Active, sent when the projectile hits or arrives, spawns the explosion
/// if one is set and removes the projectile. A projectile fired by a launcher (Owner set) blows up
/// the vehicle tagged Enemy that it enters.
/// </summary>
public class Damage : DamageBase {

	public GameObject Explosion;

	public void Active () {
		if(Explosion != null){
			Instantiate(Explosion, transform.position, transform.rotation);
		}
		Destroy(gameObject);
	}

	void OnTriggerEnter (Collider other) {
		if(Owner != null && other.CompareTag("Enemy")){
			other.SendMessage("explode");
			Active();
		}
	}
}
