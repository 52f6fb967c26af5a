/*
 * Moves one spawned trump enemy. It walks along dir while there is ground under its rear and
 * reverses at walls. After eight seconds of Move calls it stops and plays its vanish clip.
 * EnemySpawn calls Move each frame and destroys the object once the clip's 消失 event has turned the
 * renderer off. Awake caches the GameObject, Transform and animator that every other member relies
 * on.
 */
using UnityEngine;

public class EnemyTrump : MonoBehaviour
{
    private float addtime;

    private bool usegravity;

    private Vector3 ground;

    public GameObject CacheGameObject {get; private set;}
    public Transform CacheTransform { get; private set; }

    public Transform Parent
    {
        get
        {
            return CacheTransform.parent;
        }

        set
        {
            CacheTransform.parent = value;
        }
    }

    public Vector3 Position
    {
        get
        {
            return CacheTransform.position;
        }

        set
        {
            CacheTransform.position = value;
        }
    }

    public Vector3 LocalPosition
    {
        get
        {
            return CacheTransform.localPosition;
        }

        set
        {
            CacheTransform.localPosition = value;
        }
    }

    public Vector3 Scale
    {
        get
        {
            return CacheTransform.localScale;
        }

        set
        {
            CacheTransform.localScale = value;
        }
    }

    public Quaternion Rotation
    {
        get
        {
            return CacheTransform.localRotation;
        }

        set
        {
            CacheTransform.localRotation = value;
        }
    }

    public Vector3 dir {get; set;}

    public float movetime {get; set;}

    public bool moveend {get; set;}

    public bool animation {get; set;}

    [SerializeField]
    private tk2dSpriteAnimator CacheAnimator;

    [EnumFlags]
    public TagMask tagmask;

    private void Awake()
    {
        CacheGameObject = gameObject;
        CacheTransform = CacheGameObject.transform;
        CacheAnimator = CacheGameObject.GetComponent<tk2dSpriteAnimator>();
    }

    void Start()
    {
        movetime = Time.timeSinceLevelLoad;
        CacheAnimator.AnimationEventTriggered = AnimationEventTriggered;
        // Puts the trump at local (1, 1, 1) under the parent the spawner set, then reads its world
        // x to pick a heading.
        LocalPosition = Vector3.one;
        Scale = Vector3.one;
        // Starting at world x > 0, it walks left at rotation 0; otherwise dir is +x, and dir.x *
        // 180 gives 180 degrees.
        dir = Position.x > 0 ? Vector3.left : Vector3.right;
        Rotation = Quaternion.AngleAxis(Position.x > 0 ? 0 : dir.x*180, Vector3.up);
        usegravity = true;
    }

    public void Move(int speed)
    {
        if (!moveend)
        {
            // Walking and wall checks happen only with ground below, but airborne calls still
            // count toward the timer.
            if (IsGround())
            {
                IsWall();
                if (!CacheAnimator.Playing)
                {
                    CacheAnimator.Play();
                }
                Position += dir * Time.deltaTime * speed;
            }

            addtime += Time.deltaTime;
            // addtime sums Time.deltaTime over Move calls, so at 60 calls per second the walk ends
            // after about 480 calls.
            if (addtime >= 8)
            {
                moveend = true;
            }
        }
        else if(!animation)
        {
            // Runs once: it disables the collider and calls SetGravity(false) before the vanish
            // clip, whose event hides the renderer.
            animation = true;
            CacheGameObject.collider.enabled = false;
            CacheGameObject.rigidbody.SetGravity(false);
            CacheAnimator.Play("ブロック0-15消失");
        }
    }

    private bool IsGround()
    {
        RaycastHit hit2d;
        // Probes from 15 units behind, downward 16. At Position (100, 50) going right it runs from
        // (85, 50) to (85, 34), and only a layer 10 hit counts as ground.
        var ray = dir * -15 + Vector3.down * 16;
        if (Physics.Linecast(Position + dir * -15, Position + ray, out hit2d))
        {
            GameObject hit = hit2d.transform.gameObject;
            if(hit != null)
            {
                if(hit.layer == 10)
                {
                    ground = hit.collider.bounds.max;
                    return true;
                }
            }
        }

        return false;
    }

    private void IsWall()
    {
        RaycastHit hit2d;
        if(Physics.Linecast(Position, Position + dir * 16, out hit2d))
        {
            var hit = hit2d.transform.gameObject;
            if(hit != null)
            {
                // A wall is an object whose tag text appears in tagmask's flag names, or one on
                // layer 10 or 12.
                if (tagmask.ToString().Contains(hit.tag) || hit.layer == 10 || hit.gameObject.layer == 12)
                {
                    dir *= -1;
                    // Moves the trump to 16 units from the hit point along its new dir, and faces
                    // it 180 degrees when it now heads right.
                    CacheTransform.position = hit2d.point + dir * 16;
                    Rotation = Quaternion.AngleAxis(dir.x > 0 ? 180 : 0, Vector3.up);
                }
            }
        }
    }

    private void AnimationEventTriggered(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frame_no);
        if (frame.eventInfo == "消失")
        {
            animator.renderer.enabled = false;
        }
    }
}
