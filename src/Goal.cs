/*
 * Goal cell that turns with the map data and, on OnGoal, swaps its sprite to its starting sprite
 * name plus _0.
 */
using UnityEngine;

public class Goal : BaseCell
{
    [SerializeField]
    private tk2dSprite sprite;

    private string texname = string.Empty;

    public override void Init()
    {
        base.Init();
        // Captured in Init so OnGoal builds its name from the sprite the cell started with.
        texname = sprite.GetCurrentSpriteDef().name;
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

    private void OnGoal()
    {
        sprite.SetSprite(texname + "_0");
    }
}
