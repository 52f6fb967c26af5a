/*
 * Controls a dwarf enemy that patrols, speeds up when it sees the player, turns back at walls and
 * pits, and stops to absorb cookie blocks. Each Move frame casts down to set Fall and casts ahead
 * to spot the player, walls or a SoftFloor. It then casts down one cell ahead to find an Empty
 * pit, and finally animates and moves. Meeting a SoftFloor switches to Absorb until the absorb
 * clip's event sends OnEmptySet to that cookie and resumes Move. Discovery doubles the walking
 * speed, and sound limits the angry sound to one play per sighting; Init, then Rote, then EndInit
 * must be called in order.
 */
using System;
using UnityEngine;

public class EnemyDwarf : BaseCell
{
    public enum BlockType
    {
        Empty = 0,
        Soft = 1,
    }

    [System.Flags]
    public enum DwarfState
    {
        Move = 1 << 0, // 移動中
        Discovery = 1 << 1, // プレイヤーを発見
        Absorb = 1 << 2, // クッキー吸収
        Fall = 1 << 3, // 穴に落ちた
    }

    private BlockType blocktype;

    public GameObject[] block;

    public int speed;

    public tk2dSpriteAnimator dwarf_anima;

    [EnumFlags]
    public TagMask tagmask;

    private Transform dwarf;

    private Vector3 dir;

    private DwarfState dwarfstate;

    /// <summary>
    /// The SoftFloor met ahead, kept until the absorb event empties it.
    /// </summary>
    private GameObject cookie;

    private tk2dSpriteAnimator block_anima;

    private int count;

    /// <summary>
    /// True once the angry sound has played for the current sighting.
    /// </summary>
    private bool sound;

    public override void Init()
    {
        dwarf =dwarf_anima.transform;
        dwarf.parent = Parent;
        dwarf_anima.AnimationEventTriggered = HandledAnimationEvent;
        name = name.Replace("17", "00");
        block_anima = block[1].GetComponent<tk2dSpriteAnimator>();
        block_anima.AnimationEventTriggered = HandledAnimationEvent;
        block[1].Disable();
        dwarfstate = DwarfState.Move;
    }

    public override void Rote(Vector3 rote)
    {
        // Only a y flip is kept. A rote.y whose floor is non-zero, such as 90, gives a 180-degree
        // turn, while 0.5 floors to 0 and gives none; x and z turns are ignored.
        dwarf.Rotate(new Vector3(0, Mathf.FloorToInt(rote.y) != 0 ? 180 : 0, 0));
        // Fixes z at -1 in the parent's space.
        dwarf.localPosition = new Vector3(dwarf.localPosition.x, dwarf.localPosition.y, -1);
    }

    public override void EndInit()
    {
        dir = -dwarf.right;
    }

    public override void UpdateCell()
    {
        if (Pause())
        {
            return;
        }

        if (dwarfstate.HasFlag(DwarfState.Move))
        {
            RaycastHit hit;
            // Fall follows the ground straight below; when nothing is hit, the previous value
            // stays.
            if (Physics.Linecast(dwarf.position, dwarf.position + Vector3.down * 16,out hit))
            {
                var trans = hit.transform;
                if (trans.gameObject != null)
                {
                    if (trans.gameObject.tag == "Empty")
                    {
                        dwarfstate |= DwarfState.Fall;
                    }
                    else
                    {
                        dwarfstate &= ~DwarfState.Fall;
                    }
                }
            }

            // This ray has unlimited range but only sees layers 10, 12 and 13, since 13 << 10 sets
            // bits 10, 12 and 13. The 16-unit linecast inside then checks what is adjacent on any
            // layer.
            if (Physics.Raycast(dwarf.position, dir, out hit, float.PositiveInfinity, 13 << 10))
            {
                var trans = hit.transform;
                if (trans.gameObject != null)
                {
                    if (Physics.Linecast(dwarf.position, dwarf.position + dir * 16, out hit))
                    {
                        trans = hit.transform;
                        if (trans.gameObject != null)
                        {
                            if (trans.gameObject.tag == "SoftFloor")
                            {
                                if(dwarfstate.HasFlag(DwarfState.Discovery))
                                {
                                    sound = false;
                                    dwarfstate &= ~DwarfState.Discovery;
                                }
                                // Assigning replaces every flag, clearing Move and Fall. The early
                                // return skips the pit check and movement for this frame.
                                dwarfstate = DwarfState.Absorb;
                                cookie = trans.gameObject;
                                return;
                            }
                            // A layer 10 object counts as a wall only if its tag text appears in
                            // the string of tagmask's flag names; layer 12 always counts. The
                            // dwarf does not turn while Fall is set.
                            if ((trans.gameObject.layer == 10 && tagmask.ToString().Contains(trans.gameObject.tag))  || trans.gameObject.layer == 12)
                            {
                                if (dwarfstate.HasFlag(DwarfState.Discovery))
                                {
                                    sound = false;
                                    dwarfstate &= ~DwarfState.Discovery;
                                }
                                if (!dwarfstate.HasFlag(DwarfState.Fall))
                                {
                                    dwarf.localRotation = Quaternion.AngleAxis(dir.x > 0 ? 0 : 180, Vector3.up);
                                    dir *= -1;
                                }
                            }
                        }
                    }
                    // trans is the linecast hit if there was one, otherwise the ray hit, so a
                    // player farther along the ray also starts a sighting when nothing is within
                    // 16 units.
                    if (trans.gameObject.tag == "Player")
                    {
                        if (sound == false)
                        {
                            // Plays the angry sound only once per sighting; sound is cleared
                            // when a pit, a wall or a cookie ends the chase.
                            sound = !sound;
                            AudioController.Play("帽子屋怒り");
                        }
                        dwarfstate |= DwarfState.Discovery;
                    }
                    else if(trans.gameObject.tag == "SoftFloor" || trans.gameObject.layer == 10 && tagmask.ToString().Contains(trans.gameObject.tag) || trans.gameObject.layer == 12)
                    {
                        // A soft floor or a wall in view ends the sighting and re-arms the sound.
                        sound = false;
                        dwarfstate &= ~DwarfState.Discovery;
                    }
                }
            }

            // Checks the ground one cell (16 units) ahead; an Empty tag there is a pit, so the
            // dwarf turns before stepping into it.
            if (Physics.Linecast(dwarf.position + dir * 16, dwarf.position + dir * 16 + Vector3.down * 16, out hit))
            {
                var trans = hit.transform;
                if (trans.gameObject != null)
                {
                    if (trans.gameObject.tag == "Empty")
                    {
                        if (dwarfstate.HasFlag(DwarfState.Discovery))
                        {
                            sound = !sound;
                            dwarfstate &= ~DwarfState.Discovery;
                        }
                        dwarf.localRotation = Quaternion.AngleAxis(dir.x > 0 ? 0 : 180, Vector3.up);
                        dir *= -1;
                    }
                }
            }

            // Plays the walk clip at speed, or the sighting clip at twice speed. While Fall is
            // set, the dwarf animates in place.
            if (!dwarfstate.HasFlag(DwarfState.Discovery))
            {
                if (!dwarf_anima.IsPlaying("ブロック0-17"))
                {
                    dwarf_anima.Play("ブロック0-17");
                }

                if (!dwarfstate.HasFlag(DwarfState.Fall))
                {
                    dwarf.position += dir * Time.deltaTime * speed;
                }
            }
            else
            {
                if (!dwarf_anima.IsPlaying("ブロック0-17発見"))
                {
                    dwarf_anima.Play("ブロック0-17発見");
                }

                if (!dwarfstate.HasFlag(DwarfState.Fall))
                {
                    dwarf.position += dir * Time.deltaTime * speed * 2;
                }
            }
        }
        else if(dwarfstate.HasFlag(DwarfState.Absorb))
        {
            // Called every frame while absorbing; the clip's クッキー吸収 event ends this state.
            dwarf_anima.Play("ブロック0-17吸収");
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
        // Only a soft block is solid; an empty cell's collider becomes a trigger.
        collider.isTrigger = blocktype != BlockType.Soft;
        gameObject.layer = block[(int)blocktype].layer;
        gameObject.tag = block[(int)blocktype].tag;
    }

    private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frame_no);
        if (frame.eventInfo == "終了")
        {
            block[0].Enable();
            block[1].Disable();
            count = 0;
        }
        else if(frame.eventInfo == "クッキー吸収")
        {
            dwarfstate = DwarfState.Move;
            if(cookie != null)
            {
                AudioController.Play("クッキー消す");
                cookie.SendMessage("OnEmptySet", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
