/*
 * Spawns trump enemies from this cell on a fixed frame interval, moves them all, and destroys
 * those that have finished vanishing. UpdateCell counts only unpaused frames, then spawns, moves
 * and despawns in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawn : BaseCell
{
    [SerializeField]
    private int interval = 180;

    [SerializeField]
    private int speed = 150;

    [SerializeField]
    private GameObject trump;

    private int frame;

    private int despawn_num;

    private List<EnemyTrump> trump_list = new List<EnemyTrump>();

    public override void Init()
    {
        base.Init();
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
        frame++;
        SpawnTrump();
        MoveTrump();
        Despawn();
    }

    private void SpawnTrump()
    {
        // With interval 180, a trump appears on the 180th, 360th and later unpaused updates.
        // interval must not be 0, because % 0 throws.
        if (frame % interval == 0)
        {
            var clone = trump.PrefabMake().GetComponent<EnemyTrump>();
            clone.Parent = CacheTransform;
            trump_list.Add(clone);
        }
    }

    private void MoveTrump()
    {
        var size = trump_list.Count;
        for (int i = 0; i < size; i++)
        {
            trump_list[i].Move(speed);
        }
    }

    private void Despawn()
    {
        var size = trump_list.Count;
        for (int i = 0; i < size; i++)
        {
            // A trump's renderer is turned off by its vanish animation event, which marks it for
            // removal. After Remove, size is re-read and i steps back so the next item is not
            // skipped.
            if (!trump_list[i].CacheGameObject.renderer.enabled)
            {
                UnityEngine.Object.Destroy(trump_list[i].CacheGameObject);
                trump_list.Remove(trump_list[i]);
                size = trump_list.Count;
                i--;
            }
        }
    }
}
