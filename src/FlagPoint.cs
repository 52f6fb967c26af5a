/*
 * Map cell that only runs BaseCell's default per-frame update, adding no behaviour of its own.
 */
using UnityEngine;

public class FlagPoint : BaseCell
{
    public override void UpdateCell()
    {
        base.UpdateCell();
    }
}
