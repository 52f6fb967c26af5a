/*
 * Launches a Player that lands on top of the ramp straight up, at the speed needed to rise a set
 * height.
 */
using UnityEngine;

public class JumpRamp : BaseCell
{
    public tk2dSpriteAnimator animation;

    public int height;

    private GameObject hit;

    private float velocity;

    public override void Init()
    {
        base.Init();
        // v = sqrt(2|g|h) with h = 16 + 32 * height, so height 2 aims for a rise of 80 units under
        // Physics.gravity.
        velocity = Mathf.Sqrt(2 * Mathf.Abs(Physics.gravity.y) * (16 + 32 * height));
    }

    public override void Rote(Vector3 rote)
    {
        CacheTransform.Rotate(rote);
    }

    public override void EndInit()
    {
    }

    public override void UpdateCell()
    {
        if (Pause())
        {
            return;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        hit = collision.gameObject;
        // Fires only when the colliding object's position is at or above the ramp collider's top,
        // it has a Rigidbody and it is tagged Player. Its old velocity is replaced.
        if (hit.transform.position.y >= collider.bounds.max.y && hit.rigidbody != null && hit.tag == "Player")
        {
            AudioController.Play("ジャンプ台");
            animation.Play();
            hit.rigidbody.velocity = Vector3.up * velocity;
        }
    }
}
