/*
 * Runs a cat enemy that stands still facing the player and chases only while the player's dir
 * matches the way the cat faces. In Wait it turns to face the player, and it switches to Move when
 * the dot product of player.dir and dir floors to 1. In Move it heads straight at the player and
 * drops back to Wait when that product floors to -1. The cell also hosts a floor block with the
 * same soft-cookie handlers as the other enemies. Init looks up the Player-tagged object, so one
 * must exist by then.
 */
using System;
using UnityEngine;

public class EnemyCat : BaseCell
{
    public enum BlockType
    {
        Empty = 0,
        Soft = 1,
    }

    [System.Flags]
    public enum CatState
    {
        Wait = 1 << 0, // 待機中
        Move = 1 << 1, // 追尾
        Left = 1 << 2, // 左を向いてる
        Right = 1 << 3, // 右を向いてる
    }

    private BlockType blocktype;

    public GameObject[] block;

    public int speed;

    public tk2dSprite cat_sprite;

    [EnumFlags]
    public TagMask tagmask;

    private Transform cat;

    private Vector3 dir;

    private CatState catstate;

    private GameObject cookie;

    private Player player;

    private Transform player_transform;

    private tk2dSpriteAnimator block_anima;

    private int count;

    public override void Init()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        player_transform = player.transform;
        cat = cat_sprite.transform;
        cat.parent = Parent;
        // Shifts the cat 2 units along -z relative to where it sat in the cell.
        cat.localPosition += Vector3.back * 2;
        name = name.Replace("18", "00");
        block_anima = block[1].GetComponent<tk2dSpriteAnimator>();
        block_anima.AnimationEventTriggered = HandledAnimationEvent;
        block[1].Disable();
        // The cat's collider is on only while it chases.
        cat.collider.enabled = false;
        catstate = CatState.Wait;
    }

    public override void Rote(Vector3 rote)
    {
        cat.Rotate(rote);
    }

    public override void EndInit()
    {
        // With no turn, right is +x, so dir is -x and the Right flag gets set.
        dir = -cat.right;
        // Starting facing comes from the turned cat.
        catstate |= dir.x < 0 ? CatState.Right : CatState.Left;
    }

    public override void UpdateCell()
    {
        if (Pause())
        {
            return;
        }

        if (catstate.HasFlag(CatState.Wait))
        {
            // The flag swap, rotation and dir reversal happen only when the player changes side,
            // so dir keeps pointing toward the player. For example, a cat with dir -x that sees
            // the player at greater x gets Left, 180 degrees and dir +x.
            if (player_transform.position.x > cat.position.x && !catstate.HasFlag(CatState.Left))
            {
                catstate |= CatState.Left;
                catstate &= ~CatState.Right;
                cat.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                dir *= -1;
            }
            else if (player_transform.position.x <= cat.position.x && !catstate.HasFlag(CatState.Right))
            {
                catstate |= CatState.Right;
                catstate &= ~CatState.Left;
                cat.localRotation = Quaternion.AngleAxis(0, Vector3.up);
                dir *= -1;
            }

            // FloorToInt gives 1 only for a product in [1, 2), so for unit vectors the chase
            // starts only when player.dir equals dir, pointing away from the cat.
            if (Mathf.FloorToInt(Vector3.Dot(player.dir, dir)) == 1)
            {
                cat.collider.enabled = true;
                cat_sprite.SetSprite("ブロック0-18_0");
                catstate |= CatState.Move;
                catstate &= ~CatState.Wait;
            }
        }
        else if (catstate.HasFlag(CatState.Move))
        {
            // The chase heading is recomputed toward the player every frame, and dir stays
            // unchanged during the chase.
            Vector3 catdir = (player.transform.position - cat.position).normalized;
            // Any product in [-1, 0) floors to -1, so the chase ends once player.dir has any part
            // against dir. The move below still runs on this frame.
            if (Mathf.FloorToInt(Vector3.Dot(player.dir, dir)) == -1)
            {
                cat.collider.enabled = false;
                cat_sprite.SetSprite("ブロック0-18");
                catstate |= CatState.Wait;
                catstate &= ~CatState.Move;
            }

            cat.position += catdir * Time.deltaTime * speed;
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
        // The first hit cracks the block; later hits break it and empty the cell.
        count++;
        if (count == 1)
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
        // Only a soft block is solid; an empty cell's collider becomes a trigger.
        collider.isTrigger = blocktype != BlockType.Soft;
        gameObject.layer = block[(int)blocktype].layer;
        gameObject.tag = block[(int)blocktype].tag;
    }

    private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frame_no);
        // Only the 終了 event is handled: it shows block[0], hides block[1] and clears the crack
        // count.
        if (frame.eventInfo == "終了")
        {
            block[0].Enable();
            block[1].Disable();
            count = 0;
        }
    }
}
