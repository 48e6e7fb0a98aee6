/*
 * Enemy that chases its target's latest position and, once within attack range, stops and fires
 * its gun straight ahead.
 */
using UnityEngine;
using MyUtils;

public class HunterKillerEnemy : BaseEnemy {

    public float moveSpeed = 10f;
    public float explodeDamage = 0f;

    public SimpleGun gun;

	public override void preThink () {
		if(m_target){
            m_targetPos = m_target.transform.position;
        }
	}

    public override void think(Vector3 vec, float distance, float dt){
        if (distance > attackRange)
        {
            // An agroRange of -1 means chase from any distance; otherwise chase only while the
            // target is closer than agroRange.
            if ((agroRange == -1) || (agroRange != -1 && distance < agroRange))
            {
                if (rigidbody)
                {
                    rigidbody.velocity = vec.normalized * moveSpeed;
                }
            }
        }
        else
        {
            stop();
            if (gun)
            {
                gun.fire(transform.position,transform.forward);
            }
        }
    }
}
