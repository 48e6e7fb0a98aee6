/*
 * Stationary enemy that fires its gun along the gun's own facing while its target is within attack
 * range.
 */
using UnityEngine;
using MyUtils;

public class TurretEnemy : BaseEnemy {

	public SimpleGun gun;
	public bool explodeOnContact;
	public float explosionDamage = 20f;

	public override void preThink () {
		if(m_target){
			m_targetPos = m_target.transform.position;
		}
	}
	public override void think(Vector3 vec, float distance, float dt){
		if  (distance < attackRange) {
						if (gun) {
								gun.fire (gun.transform.position, gun.transform.forward);
						}
				}
	}

	public void OnTriggerEnter(Collider col){
		// With explodeOnContact set, touching the player kills the turret and deals
		// explosionDamage to the player, even when there is no damageable component.
		if (col.gameObject.name.Equals (playerName) && explodeOnContact) {
			if(m_damagable){
                m_damagable.killSelf();
            }
            BaseGameManager.damagePlayer(explosionDamage);
		}
	}
}
