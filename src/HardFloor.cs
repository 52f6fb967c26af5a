/*
 * Fixed map cell: it turns by the map data's rotation and otherwise does nothing, returning early
 * from its update while paused.
 */
using UnityEngine;

public class HardFloor : BaseCell
{
    public override void Init()
    {
    }

    public override void Rote(Vector3 rote)
    {
        CacheTransform.Rotate(rote);
    }

    public override void UpdateCell()
    {
        if (Pause())
        {
            return;
        }
    }

    public override void EndInit()
    {
    }
}
