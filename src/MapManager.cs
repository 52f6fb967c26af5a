/*
 * Owns the map's lifecycle. Awake registers Run with the GameManager under MapManager. MapGenerate
 * builds the level and sets its background, tutorial and time. EndInit and Run pass EndInit and
 * UpdateCell to every cell, so MapGenerate must come before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// あらゆるオブジェクトを探す場合、自分では探さず親(もっと大きな範囲を管理しているオブジェクト)に聞いた方が高速に探索できる
// (Awakeで聞いた方がいいと思われる)
public class MapManager : Singleton<MapManager>
{
    [SerializeField]
    private MapGenerator generator;

    [SerializeField]
    private tk2dSprite frame;

    [SerializeField]
    private tk2dSprite tutorial;

    public int maptime
    {
        get { return _maptime; }
        private set { _maptime = value; }
    }

    private GameManager game_manager;

    private int _maptime;

    private void Awake()
    {
        game_manager = Singleton<GameManager>.Instance;
        game_manager.SetRun("MapManager", Run);
    }

    public void MapGenerate()
    {
        generator.Create();
        string mapname = generator.mapname;
        if (mapname == "Map1-1")
        {
            tutorial.gameObject.Enable();
        }
        // The background number is the text after the first '-': Map1-3 gives 3 and the sprite
        // 背景03.
        int index = mapname.IndexOf('-') + 1;
        int num = Convert.ToInt32(mapname.Remove(0, index));
        frame.SetSprite("背景" + num.ToString("d2"));
        maptime = generator.limittime;
    }

    public GameObject Goal { get { return generator.Goal; } }

    /// <summary>
    /// マップの壁情報
    /// </summary>
    public List<BaseCell> Cells { get { return generator.Cells; } }

    public void Run()
    {
        // Updates cells in creation order, row by row.
        for (int i = 0; i < Cells.Count; i++)
        {
            Cells[i].UpdateCell();
        }
    }

    public void EndInit()
    {
        for (int i = 0; i < Cells.Count; i++)
        {
            Cells[i].EndInit();
        }
    }
}
