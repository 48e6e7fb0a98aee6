/*
 * Simulates a ball bouncing vertically on a spring that acts only below the ground level, and
 * shows the result by moving the object and squashing it through a stretch modifier. FixedUpdate
 * integrates the velocity and height in py. Update reads py each frame, keeps the visible position
 * at or above ground, and turns any sinking below ground into a negative stretch amount.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class BallBounce : MonoBehaviour
{
    public float radius = 1.0f;
    public float ground = 0.0f;
    public float spring = 10.0f;
    public float py = 1.0f;
    public float vel;
    public float mass = 1.0f;
    public float timescale = 1.0f;

    MegaStretch mod;
    MegaModifyObject modobj;

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime * timescale;
        float acc = -9.81f;

        if (py < ground)
        {
            // Below ground, a force proportional to depth pushes back up: py -0.1, ground 0,
            // spring 10 and mass 1 give acc = -9.81 + 1 = -8.81.
            acc += spring * (ground - py) / mass;
        }

        vel += acc * dt;
        // Position uses the velocity already updated on the line above.
        py += vel * dt;
    }

    void Update()
    {
        if (!mod)
        {
            mod = GetComponent<MegaStretch>();
            modobj = GetComponent<MegaModifyObject>();
        }

        if (mod)
        {
            Vector3 pos = transform.position;
            float amount = py - ground;
            if (amount > 0.0f)
                amount = 0.0f;
            float newpy = py;
            if (newpy < ground)
                newpy = ground;

            // mod.amount still holds last frame's value, so the object returning to zero stays
            // enabled one more frame to apply the zero.
            if (mod.amount == 0.0f && amount == 0.0f)
            {
                modobj.enabled = false;
            }
            else
            {
                modobj.enabled = true;
            }

            // amount is never positive: py -0.5 with radius 2 gives -0.25.
            mod.amount = amount / radius;

            pos.y = newpy;
            transform.position = pos;
        }
    }
}
