/*
 * Drives a walking bird enemy that shares its map cell with a floor block that can become a
 * breakable cookie. Each UpdateCell walks the bird along dir and reverses it at walls. When it
 * meets a SoftFloor it stops, sends that cell OnSoftDestroy and plays its attack clip until the
 * clip's event sets it walking again. The cell's own block is switched by the message handlers
 * through SetBlock, which copies layer and tag from block[0] (empty) or block[1] (soft). Init must
 * come before Rote, and EndInit after it, because dir is read from the turned bird.
 */
using System;
using UnityEngine;

public class EnemyBird : BaseCell
{
    public enum BlockType
    {
        Empty = 0,
        Soft = 1,
    }

    [System.Flags]
    public enum BirdState
    {
        Move = 1 << 0, // 移動中
        Attack = 1 << 1, // 攻撃可能
        NowAttack = 1 << 2, // 攻撃中
    }

    private BlockType blocktype;

    public GameObject[] block;

    public int speed;

    public tk2dSpriteAnimator bird_anima;

    public Transform bird;

    private Vector3 dir;

    private BirdState birdstate;

    private tk2dSpriteAnimator block_anima;

    /// <summary>
    /// Hits the soft block has taken: 1 cracks it, 2 or more break it. It is reset when the cell
    /// empties or when a block clip ends.
    /// </summary>
    private int count;

    public override void Init()
    {
        bird_anima = bird.GetComponent<tk2dSpriteAnimator>();
        bird.parent = Parent;
        bird_anima.AnimationEventTriggered = HandledAnimationEvent;
        name = name.Replace("16", "00");
        block_anima = block[1].GetComponent<tk2dSpriteAnimator>();
        block_anima.AnimationEventTriggered = HandledAnimationEvent;
        block[1].Disable();
        birdstate = BirdState.Move;
    }

    public override void Rote(Vector3 rote)
    {
        bird.Rotate(rote);
    }

    public override void EndInit()
    {
        // Read here rather than in Init because Rote runs after Init and turns the bird.
        dir = -bird.right;
    }

    public override void UpdateCell()
    {
        if (Pause())
        {
            return;
        }

        // Move and Attack do not overlap here: a soft-floor hit replaces the whole flag set with
        // Attack, and the animation event puts back Move alone.
        if (birdstate.HasFlag(BirdState.Move))
        {
            RaycastHit hit;
            if (Physics.Linecast(bird.position , bird.position + dir * 16f, out hit))
            {
                var trans = hit.transform;
                if (trans.gameObject != null)
                {
                    if (trans.gameObject.tag == "SoftFloor")
                    {
                        birdstate = BirdState.Attack;
                        trans.SendMessage("OnSoftDestroy", SendMessageOptions.DontRequireReceiver);
                    }

                    // Turns at a layer 10 object that is not soft, or at any layer 12 object. The
                    // angle comes from the old dir, so a bird going right (dir.x > 0) gets 0
                    // degrees, and then dir flips to leftward.
                    if (trans.gameObject.layer == 10 && trans.gameObject.tag != "SoftFloor" || trans.gameObject.layer == 12)
                    {
                        bird.localRotation = Quaternion.AngleAxis(dir.x > 0 ? 0 : 180, Vector3.up);
                        dir *= -1;
                    }
                }
            }

            if (!bird_anima.IsPlaying("ブロック0-16"))
            {
                bird_anima.Play("ブロック0-16");
            }

            // Moves speed world units per second; this still runs on the frame the soft floor was
            // hit.
            bird.position += dir * Time.deltaTime * speed;
        }
        else if (!birdstate.HasFlag(BirdState.NowAttack))
        {
            // In Attack without NowAttack, the attack clip starts once; setting NowAttack keeps
            // later frames from restarting it.
            birdstate |= BirdState.NowAttack;
            bird_anima.Play("ブロック0-16破壊");
        }
    }

    private void OnEmptySet()
    {
        count = 0;
        blocktype = BlockType.Empty;
        SetBlock(blocktype);
        block_anima.Play("ブロック0-2消失");
    }

    private void OnSoftDestroy()
    {
        // The first call cracks the block. The second call, and any later one before the count
        // resets, breaks it and makes the cell empty.
        count++;
        if(count == 1)
        {
            AudioController.Play("クッキーひび");
            block_anima.Sprite.SetSprite("ブロック0-2_1");
        }
        else
        {
            AudioController.Play("クッキー破壊");
            blocktype = BlockType.Empty;
            SetBlock(blocktype);
            block_anima.Play("ブロック0-2破壊");
        }
    }

    private void OnSoftFloorSet()
    {
        blocktype = BlockType.Soft;
        SetBlock(blocktype);
        block[0].Disable();
        block[1].Enable();
        block_anima.Play("ブロック0-2出現");
    }

    private void SetBlock(BlockType blocktype)
    {
        // Only a soft block is solid; an empty cell's collider becomes a trigger so bodies pass
        // through it.
        collider.isTrigger = blocktype != BlockType.Soft;
        gameObject.layer = block[(int)blocktype].layer;
        gameObject.tag = block[(int)blocktype].tag;
    }

    private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frame_no);
        // Shared by the bird and block animators. The 終了 event restores block[0] and clears the
        // crack count. The クッキー破壊 event ends the attack by turning the bird round and walking
        // again.
        if (frame.eventInfo == "終了")
        {
            block[0].Enable();
            block[1].Disable();
            count = 0;
        }
        else if (frame.eventInfo == "クッキー破壊")
        {
            birdstate = BirdState.Move;
            bird.localRotation = Quaternion.AngleAxis(dir.x > 0 ? 0 : 180, Vector3.up);
            dir *= -1;
        }
    }
}
