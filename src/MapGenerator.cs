/*
 * Builds a level from comma-separated map data. Create reads the map name from Session and creates
 * one cell prefab per grid slot under frame. It then initialises and turns each cell, and records
 * the player start, the goal and the time limit. cells keeps them in creation order for MapManager
 * to update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public Transform frame;

    [SerializeField]
    private BlockStorage blockstorage;

    [SerializeField]
    private Transform player_initpos;

    public List<System.Action> action = new List<Action>();

    public int limittime { get; private set; }

    public List<BaseCell> Cells { get { return cells; } }

    public string mapname { get; private set; }

    public GameObject Goal { get; private set; }

    private List<BaseCell> cells = new List<BaseCell>();

    private int goal_number;

    private void Start()
    {
    }

    public void Create()
    {
        mapname = Session.GetString("MapName", "Map1-1");
        Debug.Log(mapname);
        string[] data = DataFile.GetData(mapname).Split(',');
        // Unknown map data falls back to reloading files, then to Map1-1 for cells and time.
        if (string.IsNullOrEmpty(data[0]))
        {
            DataFile.Load(Application.persistentDataPath);
            if (string.IsNullOrEmpty(DataFile.GetData(mapname)))
            {
                mapname = "Map1-1";
            }
            data = DataFile.GetData(mapname).Split(',');
        }
        int index = 0;
        // Reads 13 rows (x) by 17 columns (y), 221 entries in all. Each entry is
        // typeid-blockid-rotX-rotY-rotZ, split on '-'.
        for (int x = 0; x < 13; x++)
        {
            for (int y = 0; y < 17; y++)
            {
                string[] dataparts = data[index].Split('-');
                int typeid = Convert.ToInt32(dataparts[0]);
                int blockid = Convert.ToInt32(dataparts[1]);
                 Vector3 rote = new Vector3(Convert.ToSingle(dataparts[2]), Convert.ToSingle(dataparts[3]), Convert.ToSingle(dataparts[4]));
                index++;
                // blockid 19 marks the player start, and block 0 of its type is built in its
                // place.
                BaseCell clone = blockstorage.ブロックの種類[typeid].Block[blockid == 19 ? 0 : blockid].PrefabMake().GetComponent<BaseCell>();
                clone.blockid = blockid;
                // index has already been incremented, so cellid runs from 1 to 221.
                clone.cellid = index;
                clone.CacheTransform.parent = frame;
                // Cells are 32 units wide: x=0, y=0 gives (16, 16), the centre of the first cell,
                // and row x=1, column y=2 gives (80, 48).
                clone.LocalPosition = new Vector3(y * 32 + 16, x * 32 + 16, -1);
                clone.LocalScale = Vector3.one;
                if (blockid == 19)
                {
                    player_initpos.position = clone.Position;
                }
                else if(blockid == 4 || blockid == 21)
                {
                    Goal = clone.CacheGameObject;
                }
                // Init comes before Rote; enemies read dir later in EndInit, so it reflects this
                // turn.
                clone.Init();
                clone.Rote(rote);
                // Empty-tagged cells of type 0, block 0 become triggers so they do not stop
                // bodies.
                if (typeid == 0 && blockid == 0 && clone.collider != null && clone.CacheGameObject.tag == "Empty")
                {
                    clone.collider.isTrigger = true;
                }

                cells.Add(clone);
            }
        }
        Debug.Log(DataFile.GetData(mapname + "Time"));
        // The time limit is stored under the map name plus Time.
        limittime = Convert.ToInt32(DataFile.GetData(mapname + "Time"));
        Debug.Log(limittime);
    }
}
