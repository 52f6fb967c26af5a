using UnityEngine;

/// <summary>
/// The block prefabs that BlockStorage lists, by the block ids of the map data: each with its cell
/// class, tag, layer, 32-unit box and the children, animators and clips its class reads.
/// </summary>
public static class Blocks
{
	// Solid blocks are on layer 10; walkers turn at layer 12 (enemies, traps, the frame's edges);
	// the player is on 13, which the dwarf looks for.
	public const int SolidLayer = 10;
	public const int EnemyLayer = 12;
	public const int PlayerLayer = 13;

	// BlockStorage is internal to the game's assembly (visible to Host), so it is returned as its base.
	public static ScriptableObject Storage()
	{
		GameObject[] block = new GameObject[22];
		block[0] = Soft(0, "Empty", 0, SoftFloor.Type.Empty);
		block[1] = Plain<HardFloor>(1, "HardFloor", SolidLayer, false);
		block[2] = Soft(2, "SoftFloor", SolidLayer, SoftFloor.Type.Soft);
		block[3] = Watch(3, "PocketWatch", 0, "Empty");
		block[4] = GoalCell();
		block[5] = Ramp();
		block[6] = Plain<MovingFloor>(6, "HardFloor", SolidLayer, false);
		block[7] = Plain<TrapFloor>(7, "TrapFloor", SolidLayer, false);
		block[8] = Plain<Switch>(8, "Untagged", 0, true);
		block[9] = Plain<Warp>(9, "Warp", 0, true);
		block[10] = Wood();
		block[11] = Moving();
		block[12] = Plain<FlagPoint>(12, "Untagged", 0, true);
		block[15] = Spawn();
		block[16] = Bird();
		block[17] = Dwarf();
		block[18] = Cat();
		block[20] = Watch(20, "SoftFloor", SolidLayer, "PocketWatch");
		block[21] = CookieGoal();
		for (int i = 0; i < block.Length; i++)
		{
			if (block[i] != null)
			{
				Build.Prefab(block[i]);
			}
		}

		BlockStorage.BlockType kind = new BlockStorage.BlockType();
		Build.Set(kind, "block", block);
		BlockStorage storage = ScriptableObject.CreateInstance<BlockStorage>();
		storage.ブロックの種類 = new BlockStorage.BlockType[] { kind };
		return storage;
	}

	static string Name(int id)
	{
		return "ブロック0-" + id.ToString("d2");
	}

	// The cell itself: a 32-unit box with the tag and layer the code tests.
	static GameObject Cell(int id, string tag, int layer, bool trigger)
	{
		GameObject obj = Build.Make(Name(id), null, 0, 0, tag);
		obj.layer = layer;
		Build.Box(obj, 32, 32, trigger);
		return obj;
	}

	// Blank art on an object that already exists.
	static tk2dSprite Art(GameObject obj, string sprite)
	{
		obj.AddComponent<Renderer>().size = new Vector3(32, 32, 0);
		tk2dSprite art = obj.AddComponent<tk2dSprite>();
		art.spriteName = sprite;
		return art;
	}

	static GameObject Plain<T>(int id, string tag, int layer, bool trigger) where T : BaseCell
	{
		GameObject obj = Cell(id, tag, layer, trigger);
		Art(obj, "ブロック0-" + id);
		obj.AddComponent<T>();
		return obj;
	}

	// The two forms a cell switches between: [0] the empty cell, [1] the cookie block with the
	// clips that end in 終了. Layer and tag are copied from them onto the cell.
	static GameObject[] Forms(GameObject cell, string emptytag)
	{
		tk2dSprite empty = Build.Sprite("Empty", cell);
		empty.spriteName = "ブロック0-0";
		empty.gameObject.tag = emptytag;
		tk2dSprite soft = Build.Sprite("Soft", cell);
		soft.spriteName = "ブロック0-2";
		soft.gameObject.tag = "SoftFloor";
		soft.gameObject.layer = SolidLayer;
		Build.Animator(soft.gameObject,
			Build.Clip("ブロック0-2出現"),
			Build.Clip("ブロック0-2破壊", 4, "終了"),
			Build.Clip("ブロック0-2消失", 4, "終了"));
		return new GameObject[] { empty.gameObject, soft.gameObject };
	}

	static GameObject Soft(int id, string tag, int layer, SoftFloor.Type type)
	{
		GameObject obj = Cell(id, tag, layer, type == SoftFloor.Type.Empty);
		SoftFloor cell = obj.AddComponent<SoftFloor>();
		cell.block = Forms(obj, "Empty");
		Build.Set(cell, "type", type);
		Build.Set(cell, "block02", cell.block[1].GetComponent<tk2dSpriteAnimator>());
		return obj;
	}

	// 3: the watch in an empty cell; 20: the watch under a cookie block, taken once the block breaks.
	static GameObject Watch(int id, string tag, int layer, string emptytag)
	{
		GameObject obj = Cell(id, tag, layer, layer != SolidLayer);
		PocketWatch cell = obj.AddComponent<PocketWatch>();
		cell.block = Forms(obj, emptytag);
		cell.poketwatch = Build.Sprite("PocketWatch", obj).transform;
		cell.poketwatch.GetComponent<tk2dSprite>().spriteName = "ブロック0-3";
		return obj;
	}

	static GameObject GoalCell()
	{
		GameObject obj = Cell(4, "Goal", 0, true);
		tk2dSprite art = Art(obj, "ブロック0-4");
		Build.Set(obj.AddComponent<Goal>(), "sprite", art);
		return obj;
	}

	// 21: a goal under a cookie block. Goal is the cell MapGenerator drives and the receiver of
	// OnGoal; the cookie part answers OnSoftDestroy and leaves the cell tagged Goal once broken.
	static GameObject CookieGoal()
	{
		GameObject obj = Cell(21, "SoftFloor", SolidLayer, false);
		tk2dSprite art = Art(obj, "ブロック0-4");
		Build.Set(obj.AddComponent<Goal>(), "sprite", art);
		SoftFloor cookie = obj.AddComponent<SoftFloor>();
		cookie.block = Forms(obj, "Goal");
		Build.Set(cookie, "type", SoftFloor.Type.Soft);
		Build.Set(cookie, "block02", cookie.block[1].GetComponent<tk2dSpriteAnimator>());
		// SoftFloor.Init does not run for the second cell class, so the start form is set here.
		cookie.block[0].renderer.enabled = false;
		return obj;
	}

	static GameObject Ramp()
	{
		GameObject obj = Cell(5, "JumpRamp", SolidLayer, false);
		Art(obj, "ブロック0-5");
		JumpRamp cell = obj.AddComponent<JumpRamp>();
		cell.animation = Build.Animator(obj, Build.Clip("ブロック0-5"));
		cell.height = 1;
		return obj;
	}

	// The wood rises out of a floor block, waits and sinks again.
	static GameObject Wood()
	{
		GameObject obj = Cell(10, "HardFloor", SolidLayer, false);
		Art(obj, "ブロック0-10");
		TrapWood cell = obj.AddComponent<TrapWood>();
		tk2dSprite wood = Build.Sprite("Wood", obj);
		wood.spriteName = "ブロック0-10_0";
		wood.transform.localPosition = Vector3.forward;
		wood.gameObject.tag = "TrapWood";
		wood.gameObject.layer = EnemyLayer;
		Build.Box(wood.gameObject, 32, 32, true);
		Build.Set(cell, "enemy", wood.transform);
		Build.Set(cell, "interval", 120);
		Build.Set(cell, "waittime", 1.0f);
		return obj;
	}

	static GameObject Moving()
	{
		GameObject obj = Cell(11, "Empty", 0, true);
		TrapMoving cell = obj.AddComponent<TrapMoving>();
		cell.block = Forms(obj, "Empty");
		cell._transfrom = Walker("Trap", obj).transform;
		cell.speed = 60;
		return obj;
	}

	// An enemy that leaves its cell: blank art and a trigger box, tagged Enemy.
	static tk2dSprite Walker(string name, GameObject cell)
	{
		tk2dSprite art = Build.Sprite(name, cell);
		art.gameObject.tag = "Enemy";
		art.gameObject.layer = EnemyLayer;
		Build.Box(art.gameObject, 32, 32, true);
		return art;
	}

	static GameObject Spawn()
	{
		GameObject obj = Cell(15, "Untagged", 0, true);
		Art(obj, "ブロック0-15");
		EnemySpawn cell = obj.AddComponent<EnemySpawn>();
		Build.Set(cell, "trump", Card());
		return obj;
	}

	// The card the spawner sends: its own prefab, walking until its vanish clip hides it.
	static GameObject Card()
	{
		tk2dSprite card = Build.Sprite("Trump");
		card.spriteName = "ブロック0-15_0";
		card.gameObject.tag = "Enemy";
		card.gameObject.layer = EnemyLayer;
		// A solid box: it holds the card up on the floor until the card switches it off to vanish.
		Build.Box(card.gameObject);
		card.gameObject.AddComponent<Rigidbody>();
		tk2dSpriteAnimator animator = Build.Animator(card.gameObject,
			Build.Clip("ブロック0-15", 4, null, true),
			Build.Clip("ブロック0-15消失", 4, "消失"));
		EnemyTrump trump = card.gameObject.AddComponent<EnemyTrump>();
		Build.Set(trump, "CacheAnimator", animator);
		trump.tagmask = TagMask.HardFloor | TagMask.SoftFloor | TagMask.JumpRamp | TagMask.TrapFloor;
		return Build.Prefab(card.gameObject);
	}

	static GameObject Bird()
	{
		GameObject obj = Cell(16, "Empty", 0, true);
		EnemyBird cell = obj.AddComponent<EnemyBird>();
		cell.block = Forms(obj, "Empty");
		tk2dSprite bird = Walker("Bird", obj);
		bird.spriteName = "ブロック0-16";
		cell.bird = bird.transform;
		cell.bird_anima = Build.Animator(bird.gameObject,
			Build.Clip("ブロック0-16", 4, null, true),
			Build.Clip("ブロック0-16破壊", 4, "クッキー破壊"));
		cell.speed = 40;
		return obj;
	}

	static GameObject Dwarf()
	{
		GameObject obj = Cell(17, "Empty", 0, true);
		EnemyDwarf cell = obj.AddComponent<EnemyDwarf>();
		cell.block = Forms(obj, "Empty");
		tk2dSprite dwarf = Walker("Dwarf", obj);
		dwarf.spriteName = "ブロック0-17";
		cell.dwarf_anima = Build.Animator(dwarf.gameObject,
			Build.Clip("ブロック0-17", 4, null, true),
			Build.Clip("ブロック0-17発見", 4, null, true),
			Build.Clip("ブロック0-17吸収", 4, "クッキー吸収"));
		cell.tagmask = TagMask.HardFloor | TagMask.JumpRamp | TagMask.TrapFloor;
		cell.speed = 40;
		return obj;
	}

	static GameObject Cat()
	{
		GameObject obj = Cell(18, "Empty", 0, true);
		EnemyCat cell = obj.AddComponent<EnemyCat>();
		cell.block = Forms(obj, "Empty");
		cell.cat_sprite = Walker("Cat", obj);
		cell.cat_sprite.spriteName = "ブロック0-18";
		cell.speed = 40;
		return obj;
	}
}
