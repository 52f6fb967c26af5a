/*
 * Each test loads a map (the built-in data through Stage, or a one-screen map of its own through
 * Custom), steps the engine a counted number of frames, and drives the player by sending the
 * button objects the mouse messages a finger would cause. It then checks rounded positions, sprite
 * names, cell tags, the countdown text and what the scene left in Session. Controls only count
 * after the start animation, so most tests call Play first. All timings assume 60 frames per
 * simulated second unless the Fps pacing is changed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Game scene and Fps, then the rules they rest on: map entries and their
/// rotations, the fallback for a missing map, the time pacing, the player's moves against blocks, the
/// enemies' and the moving trap's turns, the dwarf's absorbing and chase, the card, the warp, the
/// pocket watch and the goal, and the game app's missing way back to the editor.
/// </summary>
public class GameTests : GameTest
{
	// A map of our own, Map9-1: the floor row of hard blocks, the player's start in column 1 of
	// row 1 and the given "index:entry" cells (index = row * 17 + column).
	static void Custom(params string[] cells)
	{
		// The 221 entries are 13 rows of 17 columns: row 0 is all hard blocks (block id 1), index
		// 18 (row 1, column 1) is the start (block id 19) and the rest are empty. A cell at column
		// c lies at x = -256 + 32c, so the start is at -224 and "22:…" (row 1, column 5) is at
		// -96.
		string[] entry = Enumerable.Range(0, 221).Select(i => i < 17 ? "0-1-0-0-0" : i == 18 ? "0-19-0-0-0" : "0-0-0-0-0").ToArray();
		foreach (string cell in cells)
		{
			// A later cell at the same index overwrites an earlier one, and cells may replace
			// floor or start entries, as "3:…" puts a ramp into the floor. An index of 221 or more
			// throws.
			entry[int.Parse(cell.Split(':')[0])] = cell.Split(':')[1];
		}
		// Unlike Stage, this sets no "Package", so the stage-number text is not what these tests
		// check.
		DataFile.SetData("Map9-1", string.Join(",", entry));
		DataFile.SetData("Map9-1Time", "120");
		Session.SetString("MapName", "Map9-1");
		Engine.LoadScene("Game");
	}

	// The start animation and its fade take about 190 frames; then the stage is in play.
	static void Play()
	{
		// Controls pressed before this point are ignored, as ControlsWaitForPlay shows.
		Frames(200);
	}

	/// <summary>
	/// Static so the static Run can reach it; reset before use because it outlives each test.
	/// </summary>
	static int runs;

	// A static action for the run list.
	static void Run()
	{
		runs++;
	}

	/// <summary>
	/// Looked up on each call because every scene load replaces the manager.
	/// </summary>
	static GameManager Manager()
	{
		return GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	/// <summary>
	/// The cast doubles as a check: a cell of another type throws InvalidCastException.
	/// </summary>
	static T Cell<T>(int index) where T : BaseCell
	{
		return (T)Generator().Cells[index];
	}

	// A control button as a finger presses and releases it.
	static void Press(string button)
	{
		// GameObject.Find only sees active objects, so a hidden button gives a
		// NullReferenceException here.
		GameObject.Find(button).SendMessage("OnMouseDown");
	}

	static void Release(string button)
	{
		GameObject.Find(button).SendMessage("OnMouseUp");
	}

	/// <summary>
	/// No frame passes between press and release, so a direction only turns the player (its dir
	/// changes) without a step.
	/// </summary>
	static void Push(string button)
	{
		Press(button);
		Release(button);
	}

	/// <summary>
	/// Holding a direction for 30 frames moves the player one 32-unit cell, e.g. from -224 to -192.
	/// </summary>
	static void Walk(string button, int frames)
	{
		Press(button);
		Frames(frames);
		Release(button);
	}

	static string Sprite(GameObject obj)
	{
		return obj.GetComponent<tk2dBaseSprite>().spriteName;
	}

	static string Sprite(string name)
	{
		return Sprite(Engine.FindAny(name));
	}

	/// <summary>
	/// Rounding to one decimal lets float positions be compared with exact arrays such as -64.3.
	/// </summary>
	static double[] XY(Transform t)
	{
		return new[] { Math.Round(t.position.x, 1), Math.Round(t.position.y, 1) };
	}

	static double[] XY(string name)
	{
		return XY(Engine.FindAny(name).transform);
	}

	// Waits until the frame count is a multiple of 60 plus one, just after a countdown step.
	static void AfterStep()
	{
		// Example: at frame 250, (249 % 60) is 9, so 51 frames run and the count ends at 301 = 5 ×
		// 60 + 1. At frame 61 it runs a full 60, so it always advances 1 to 60 frames.
		Frames(60 - (Time.frameCount - 1) % 60);
	}

	[Fact]
	public void MapIsBuiltFromTheDataWithStartGoalTimeBackgroundAndTutorial()
	{
		Stage("Map1-1");
		Frames(1);
		Assert.Equal(221, Generator().Cells.Count);
		// Cells 0 and 16 are the floor's ends, 18 the start and 19 the empty cell right of it.
		Assert.Equal(new[] { 1, 1, 19, 0 }, new[] { 0, 16, 18, 19 }.Select(i => Generator().Cells[i].blockid));
		Assert.IsType<PocketWatch>(Generator().Cells[25]);
		Assert.Equal(new[] { -224.0, -112.0 }, XY("Player"));
		Assert.Equal(new[] { 224.0, -112.0 }, XY("ブロック0-04"));
		Assert.Same(Engine.FindAny("ブロック0-04"), Generator().Goal);
		Assert.Equal("Empty", Generator().Cells[18].tag);
		Assert.True(Generator().Cells[18].collider.isTrigger);
		Assert.Equal("HardFloor", Generator().Cells[0].tag);
		// 120 seconds shows as 02:00, and the limit is copied into Session under the map's name
		// for Result.
		Assert.Equal(120, Generator().limittime);
		Assert.Equal("02:00", Text("LimitTime"));
		Assert.Equal("STAGE1-1", Text("StageNumber"));
		Assert.Equal("背景01", Sprite("Frame"));
		Assert.True(Engine.FindAny("Tutorial").renderer.enabled);
		Assert.Equal(120, Session.GetInt("Map1-1LimitTime"));

		// Map1-1 is already loaded, so Stage skips reading the built-in data again.
		Stage("Map1-3");
		Frames(1);
		Assert.Equal("背景03", Sprite("Frame"));
		Assert.False(Engine.FindAny("Tutorial").renderer.enabled);
		Assert.Equal("03:00", Text("LimitTime"));
		Assert.Equal("STAGE1-3", Text("StageNumber"));
	}

	[Fact]
	public void StartAnimationThenTheCountdownTakesASecondPerSixtyFramesAndHurriesAtThirty()
	{
		Stage("Map1-1");
		Frames(100);
		Assert.True(Engine.FindAny("StartAnimation").activeSelf);
		Assert.True(PauseManager.Pause);
		Assert.NotNull(Engine.FindAny("スタート演出"));
		Frames(100);
		Assert.False(Engine.FindAny("StartAnimation").activeSelf);
		Assert.False(PauseManager.Pause);
		Assert.True(GameObject.Find("Player").rigidbody.useGravity);
		Assert.NotNull(Engine.FindAny("プレイ中"));
		// The second ticks on a frame whose count is a multiple of 60, so after AfterStep 58
		// frames leave it unchanged and the 59th takes it.
		AfterStep();
		int left = Manager().limittime;
		Frames(58);
		Assert.Equal(left, Manager().limittime);
		Frames(1);
		Assert.Equal(left - 1, Manager().limittime);
		Frames(60);
		Assert.Equal(left - 2, Manager().limittime);
		Frames(1);
		// The text follows a frame after the count. The built string assumes 60 to 119 seconds
		// remain with a two-digit remainder; from about 116 left this is "01:54".
		Assert.Equal("01:" + (left - 2 - 60), Text("LimitTime"));
		Assert.Null(Engine.FindAny("残り時間わずか"));
		// From 31, one tick reaches 30, where the hurry object replaces the playing one.
		Build.Set(Manager(), "limittime", 31);
		Frames(60);
		Assert.Equal(30, Manager().limittime);
		Assert.NotNull(Engine.FindAny("残り時間わずか"));
		Assert.Null(Engine.FindAny("プレイ中"));
	}

	[Fact]
	public void PlayerWalksJumpsAndMakesCracksAndBreaksTheCookieAhead()
	{
		Stage("Map1-1");
		Play();
		Walk("Right", 30);
		// 30 frames right moved exactly one cell. The Left push below only turns the player toward
		// the start cell.
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
		Push("Left");
		Frames(1);
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
		Assert.Equal(Vector3.left, GameObject.Find("Player").GetComponent<Player>().dir);
		SoftFloor start = Cell<SoftFloor>(18);
		GameObject cookie = start.block[1];
		Push("Magic");
		Frames(1);
		Assert.Equal("SoftFloor", start.tag);
		Assert.False(start.collider.isTrigger);
		Assert.Equal(Blocks.SolidLayer, start.gameObject.layer);
		Assert.True(cookie.renderer.enabled);
		Assert.Equal("ブロック0-2出現0", Sprite(cookie));
		// Three pushes make, crack and break the cookie. Only the break empties the cell, and its
		// sprite is hidden 30 frames later.
		Push("Magic");
		Assert.Equal("ブロック0-2_1", Sprite(cookie));
		Assert.Equal("SoftFloor", start.tag);
		Push("Magic");
		Frames(1);
		Assert.Equal("ブロック0-2破壊0", Sprite(cookie));
		Assert.Equal("Empty", start.tag);
		Assert.True(start.collider.isTrigger);
		Frames(30);
		Assert.False(cookie.renderer.enabled);
		Assert.True(start.block[0].renderer.enabled);
		// 終了 cleared the hits, so the next cookie takes two hits again.
		Push("Magic");
		Push("Magic");
		Assert.Equal("ブロック0-2_1", Sprite(cookie));
		Push("Jump");
		// Velocity rises at once but the position has not changed yet in this frame.
		Assert.True(GameObject.Find("Player").rigidbody.velocity.y > 0);
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
	}

	[Fact]
	public void JumpRisesAboutOneCellAndLandsBackOnTheRowAndARampLaunchesAsHigh()
	{
		// A jump ramp in the floor two cells right of the start.
		Custom("3:0-5-0-0-0");
		Play();
		Push("Jump");
		Frames(190);
		// At its peak the jump is 47.7 units up, about one and a half cells, and the player lands
		// back on row 1.
		Assert.Equal(new[] { -224.0, -64.3 }, XY("Player"));
		Frames(190);
		Assert.Equal(new[] { -224.0, -112.0 }, XY("Player"));
		Press("Right");
		Frames(221);
		// The ramp in floor column 3 launches to the same peak. The walk then ends at the right
		// edge, column 16 (x 256).
		Assert.Equal(-64.3, XY("Player")[1]);
		Frames(240);
		Assert.Equal(new[] { 256.0, -112.0 }, XY("Player"));
	}

	[Fact]
	public void BlocksStopTheWalkACookieCanBeJumpedOntoAndWalkingOffItsEdgeFalls()
	{
		// A hard block two cells right of the start.
		Custom("20:0-1-0-0-0");
		Play();
		Walk("Right", 60);
		// The hard block in column 3 stops the player in column 2. The cookie made in column 1
		// then blocks the walk left.
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
		Push("Left");
		Push("Magic");
		Walk("Left", 40);
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
		Push("Jump");
		Frames(90);
		Walk("Left", 31);
		Frames(270);
		// The player stands on the cookie one cell up (-80) and falls to the floor in column 0
		// when walking off.
		Assert.Equal(new[] { -225.1, -80.0 }, XY("Player"));
		Walk("Left", 60);
		Frames(160);
		Assert.Equal(new[] { -256.0, -112.0 }, XY("Player"));
	}

	[Fact]
	public void ControlsWaitForPlayAlsoAfterAPauseDuringTheStartAnimation()
	{
		Stage("Map1-1");
		Frames(60);
		Tap("Pause");
		Tap("Resume");
		Push("Magic");
		Press("Right");
		Play();
		// Neither the Magic push nor the held Right took effect across Play: cell 19 has no cookie
		// and the player has not moved.
		Assert.Equal("Empty", Generator().Cells[19].tag);
		Assert.Equal(new[] { -224.0, -112.0 }, XY("Player"));
	}

	[Fact]
	public void CellsRunEachFrameTheBirdCracksTheCookieAndTurns()
	{
		Stage("Map2-1");
		Play();
		Assert.InRange(XY("Bird")[0], -75, -70);
		Frames(20);
		Assert.True(XY("Bird")[0] < -80);
		Frames(20);
		Assert.StartsWith("ブロック0-16破壊", Sprite("Bird"));
		Assert.Equal("ブロック0-2_1", Sprite(Cell<SoftFloor>(21).block[1]));
		double stop = XY("Bird")[0];
		Frames(60);
		Assert.True(XY("Bird")[0] > stop + 10);
	}

	[Fact]
	public void TheSpawnerSendsACardThatLandsWalksTurnsAtWallsAndVanishesAfterEightSeconds()
	{
		// The spawner right of the middle, a hard block three cells to its left.
		Custom("30:0-15-0-0-0", "27:0-1-0-0-0");
		Play();
		Frames(169);
		GameObject card = Engine.FindAny("Trump");
		EnemyTrump trump = card.GetComponent<EnemyTrump>();
		// The card appears 169 frames into play near the spawner in column 13 (x 160) and moves
		// left about 12.5 units per 30 frames.
		Assert.Equal(new[] { 161.0, -111.0 }, XY(card.transform));
		Assert.Equal("ブロック0-15_0", Sprite(card));
		Frames(30);
		Assert.Equal(new[] { 148.5, -112.0 }, XY(card.transform));
		Frames(30);
		Assert.Equal(Vector3.right, trump.dir);
		Assert.Equal(new[] { 118.5, -112.0 }, XY(card.transform));
		Frames(60);
		// After reaching the block in column 10 it turns right, then turns left again at its next
		// wall.
		Assert.Equal(Vector3.left, trump.dir);
		Frames(360);
		Assert.StartsWith("ブロック0-15消失", Sprite(card));
		Frames(20);
		// Unity's overloaded == reports a destroyed object as null even though the reference is
		// kept.
		Assert.True(card == null);
	}

	[Fact]
	public void PocketWatchOpensTheGoalAndReachingItClearsTheStageWithTheTimeUsed()
	{
		Stage("Map1-1");
		Play();
		Press("Right");
		Frames(190);
		// The watch in cell 25 was taken on the way, which empties its cell and opens the goal.
		Assert.Equal("ブロック0-4_0", Sprite("ブロック0-04"));
		Assert.Equal("Empty", Generator().Cells[25].tag);
		Assert.False(Engine.FindAny("PocketWatch").renderer.enabled);
		Frames(190);
		Assert.Equal("Game", Application.loadedLevelName);
		// Read while still in Game, before the scene switch.
		int used = 120 - Manager().limittime;
		Frames(20);
		Assert.True(Session.GetBoolean("StageClear"));
		Assert.Equal(used, Session.GetInt("LimitTime"));
		Assert.InRange(used, 6, 7);
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void RunningOutOfTimeOrTouchingAnEnemyIsGameOver()
	{
		Stage("Map1-1");
		Play();
		AfterStep();
		Build.Set(Manager(), "limittime", 1);
		Frames(59);
		Assert.Equal("00:00", Text("LimitTime"));
		// GetBoolean's default true tells an unset flag from a stored false, which is only written
		// a few frames after the time reaches zero.
		Assert.True(Session.GetBoolean("StageClear", true));
		Frames(5);
		Assert.False(Session.GetBoolean("StageClear", true));
		Assert.Equal("Result", Application.loadedLevelName);

		// A bird four cells right of the player walks left into it.
		Session.SetBoolean("StageClear", true);
		Custom("22:0-16-0-0-0");
		Play();
		Frames(120);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(Session.GetBoolean("StageClear"));
		Frames(20);
		Assert.False(Session.GetBoolean("StageClear", true));
		Frames(60);
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTheStageResumeGoesOnAndStageSelectLeavesUnpaused()
	{
		Stage("Map1-1");
		Play();
		runs = 0;
		// The registered action runs once per frame while playing and not while paused.
		Manager().SetRun("Static", Run);
		Frames(2);
		Assert.Equal(2, runs);
		Tap("Pause");
		Assert.True(GameObject.Find("PauseMenu").activeSelf);
		Assert.False(Enabled("Pause"));
		Assert.False(Enabled("Left"));
		Assert.Equal(0f, Time.timeScale);
		string time = Text("LimitTime");
		Frames(120);
		Assert.Equal(time, Text("LimitTime"));
		Assert.Equal(2, runs);
		Tap("Resume");
		Assert.False(Engine.FindAny("PauseMenu").activeSelf);
		Assert.True(Enabled("Pause"));
		Assert.True(Enabled("Magic"));
		Assert.Equal(1f, Time.timeScale);
		Frames(120);
		Assert.NotEqual(time, Text("LimitTime"));
		// Leaving the app opens the pause menu, and coming back does not resume.
		Engine.ApplicationPause(true);
		Assert.True(Engine.FindAny("PauseMenu").activeSelf);
		Engine.ApplicationPause(false);
		Assert.True(PauseManager.Pause);
		Assert.True(Engine.FindAny("PauseMenu").activeSelf);
		// Going to stage select resets the time scale and the pause flag.
		Tap("StageSelect");
		Frames(60);
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PauseManager.Pause);
		Assert.NotNull(GameObject.Find("Stage1"));
	}

	[Fact]
	public void TheGameAppHasNoWayBackToTheEditor()
	{
		Stage("Map1-1");
		Play();
		Assert.Null(Engine.FindAny("Editor"));
		// Sending "Editor" leaves the game in the Game scene.
		GameObject.Find("GameManager").SendMessage("Editor");
		Frames(30);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void FpsShowsTheAveragedRateAndSetsGameFps()
	{
		Stage("Map1-1");
		Frames(30);
		Assert.Equal(60, Fps.GameFps);
		// The text stays empty until a rate has been averaged, some time between 30 and 70 frames.
		Assert.Equal("", Text("FpsText"));
		Frames(40);
		Assert.Equal("FPS: 60", Text("FpsText"));
	}

	[Fact]
	public void ThirtyFramePacingTakesASecondOffEveryThirtyFrames()
	{
		Stage("Map1-1");
		// The pacing is set before Play so the countdown runs on it from the start.
		GameObject.Find("Fps").GetComponent<Fps>().fpstype = Fps.FpsType.Fps30;
		Play();
		Assert.Equal(30, Fps.GameFps);
		// When the count mod 30 is at most 15, this lands midway between ticks, so the next 60
		// frames cross exactly two.
		Frames(15 - Time.frameCount % 30);
		int left = Manager().limittime;
		Frames(60);
		Assert.Equal(left - 2, Manager().limittime);
	}

	[Fact]
	public void RotatedEntriesTurnTheirCellsAndWhatTheyDrive()
	{
		// The fifth field turns a cell: a hard block by 90°, the moving floor under the start by
		// 180°, and a watch by 45°.
		Custom("1:0-6-0-0-180", "40:0-1-0-0-90", "60:0-3-0-0-45");
		Frames(1);
		Assert.Equal(90, Math.Round(Generator().Cells[40].transform.localEulerAngles.z));
		Assert.Equal(-1, Math.Round(Generator().Cells[1].transform.right.x));
		// The watch's cell turns only its watch.
		Assert.Equal(0, Math.Round(Generator().Cells[60].transform.localEulerAngles.z));
		Assert.Equal(45, Math.Round(Cell<PocketWatch>(60).poketwatch.localEulerAngles.z));
		// The moving floor under the start, turned half round, pushes the player left.
		Play();
		Frames(30);
		// The turned floor carries the player left of its start x of -224.
		Assert.True(XY("Player")[0] < -234);
	}

	[Fact]
	public void MissingMapUsesTheSavedFileAfterAReloadElseMapOneOne()
	{
		string own = string.Join(",", Enumerable.Range(0, 221).Select(i => i == 20 ? "0-19-0-0-0" : "0-1-0-0-0"));
		File.WriteAllText(Path.Combine(Engine.DataPath, "PreInstalle.txt"), File.ReadAllText(BuiltIn).TrimEnd('\n') + "\nMap7-2=" + own + "\nMap7-2Time=90\n");
		Stage("Map7-2");
		Frames(1);
		Assert.Equal("Map7-2", Generator().mapname);
		Assert.Equal(90, Generator().limittime);
		Assert.Equal("01:30", Text("LimitTime"));
		Assert.Equal(new[] { -160.0, -112.0 }, XY("Player"));
		Assert.Equal("背景02", Sprite("Frame"));

		Stage("Map8-3");
		Frames(1);
		Assert.Equal("Map1-1", Generator().mapname);
		Assert.Equal(120, Generator().limittime);
		Assert.Equal("02:00", Text("LimitTime"));
		Assert.Equal(new[] { -224.0, -112.0 }, XY("Player"));
		Assert.True(Engine.FindAny("Tutorial").renderer.enabled);
		Play();
		Assert.False(PauseManager.Pause);
	}

	[Fact]
	public void BirdWalksTheWayItIsTurnedAndTurnsAtABlock()
	{
		// A bird's fourth field of 180 turns it to walk right. The plain bird walks left, and the
		// block in column 11 turns the right-walking bird back.
		Custom("59:0-16-0-180-0", "62:0-1-0-0-0", "93:0-16-0-0-0");
		Play();
		Transform turned = Cell<EnemyBird>(59).bird;
		Transform plain = Cell<EnemyBird>(93).bird;
		Frames(30);
		Assert.True(turned.position.x > 10);
		Assert.True(plain.position.x < -10);
		Frames(90);
		Assert.True(turned.position.x < 50);
	}

	[Fact]
	public void TurnedCatWaitsWhileWatchedAndChasesWhenThePlayerLooksAway()
	{
		Custom("22:0-18-0-180-0");
		Play();
		Frames(30);
		// The cat turned toward the player stays put with its collider off while the player faces
		// it.
		Assert.Equal(new[] { -96.0, -112.0 }, XY("Cat"));
		Assert.Equal("ブロック0-18", Sprite("Cat"));
		Assert.False(Engine.FindAny("Cat").collider.enabled);
		Push("Left");
		Frames(30);
		Assert.Equal("ブロック0-18_0", Sprite("Cat"));
		Assert.True(Engine.FindAny("Cat").collider.enabled);
		// Once the player faces left, the cat changes sprite, turns its collider on and moves
		// toward the player.
		Assert.True(XY("Cat")[0] < -110);
		Push("Right");
		Frames(1);
		double x = XY("Cat")[0];
		Frames(30);
		Assert.Equal("ブロック0-18", Sprite("Cat"));
		// Facing it again stops the cat where it was one frame after the turn.
		Assert.Equal(x, XY("Cat")[0]);
	}

	[Fact]
	public void MovingTrapKeepsItsTurnOrderAndACookieOnItsCellCracksFirst()
	{
		Custom("20:0-11-0-0-0", "26:0-1-0-0-0", "76:0-1-0-0-0");
		Play();
		Walk("Right", 30);
		TrapMoving trap = Cell<TrapMoving>(20);
		// The trap leaves column 3 (x -160) while staying on row 1. The two pushes crack a cookie
		// on its cell, which then follows it.
		Assert.True(trap._transfrom.position.x > -150);
		Assert.InRange(trap._transfrom.position.y, -114, -112);
		Push("Magic");
		Push("Magic");
		Assert.Equal("ブロック0-2_1", Sprite(trap.block[1]));
		Assert.Equal("SoftFloor", trap.tag);
		// Right to the block in column 9, up to the block in row 4, then left.
		Frames(140);
		Assert.Equal(0, XY(trap._transfrom)[0]);
		Assert.True(trap._transfrom.position.y > -100);
		Frames(90);
		Assert.True(trap._transfrom.position.x < -30);
		Assert.Equal(-48, XY(trap._transfrom)[1]);
	}

	[Fact]
	public void WarpSendsThePlayerToTheOtherWarpWhereItStaysUntilItWalksInAgain()
	{
		Custom("20:0-9-0-0-0", "30:0-9-0-0-0");
		Play();
		Walk("Right", 30);
		Assert.Equal(new[] { -192.0, -112.0 }, XY("Player"));
		Walk("Right", 1);
		// Entering column 3 moves the player at once to the warp in column 13 (x 160).
		Assert.Equal(new[] { 160.0, -112.0 }, XY("Player"));
		Frames(1);
		Assert.Equal(new[] { 160.0, -112.0 }, XY("Player"));
		Frames(30);
		Assert.Equal(new[] { 160.0, -112.0 }, XY("Player"));
		// Stepping off and walking back in sends the player back to column 3.
		Walk("Left", 31);
		Walk("Right", 2);
		Frames(30);
		Assert.Equal(new[] { -160.0, -112.0 }, XY("Player"));
	}

	[Fact]
	public void GoalUnderACookieClearsOnlyOnceTheCookieIsBroken()
	{
		// The watch (block id 3) in column 3 is taken on the way, opening the goal, so only the
		// cookie over the goal in column 6 stops the player in column 5.
		Custom("20:0-3-0-0-0", "23:0-21-0-0-0");
		Play();
		Walk("Right", 120);
		Frames(30);
		Assert.Equal(new[] { -96.0, -112.0 }, XY("Player"));
		Assert.Equal("Game", Application.loadedLevelName);
		// Two hits break an existing cookie, after which walking on reaches the goal.
		Push("Magic");
		Push("Magic");
		Frames(30);
		Press("Right");
		Frames(30);
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void GoalOpensOnlyOnceTheWatchIsTakenAlsoFromUnderACookie()
	{
		Custom("20:0-4-0-0-0", "23:0-20-0-0-0");
		Play();
		// The goal in column 3 is walked across while closed.
		Walk("Right", 115);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("ブロック0-4", Sprite("ブロック0-04"));
		PocketWatch watch = Cell<PocketWatch>(23);
		// A watch under a cookie is tagged SoftFloor until the cookie breaks, then PocketWatch
		// until taken.
		Assert.Equal("SoftFloor", watch.tag);
		Push("Magic");
		Push("Magic");
		Frames(30);
		Assert.Equal("PocketWatch", watch.tag);
		Walk("Right", 20);
		Assert.Equal("ブロック0-4_0", Sprite("ブロック0-04"));
		Assert.Equal("Empty", watch.tag);
	}

	[Fact]
	public void DwarfAbsorbsTheCookieInItsWayThenChasesThePlayerAtTwiceItsSpeed()
	{
		Custom("22:0-17-0-0-0");
		Play();
		Push("Magic");
		SoftFloor cookie = Cell<SoftFloor>(19);
		Frames(90);
		// The dwarf stands still while absorbing the new cookie in column 2, emptying its cell
		// about 20 frames in.
		Assert.StartsWith("ブロック0-17吸収", Sprite("Dwarf"));
		Assert.Equal("SoftFloor", cookie.tag);
		double x = XY("Dwarf")[0];
		Frames(10);
		Assert.Equal(x, XY("Dwarf")[0]);
		Frames(10);
		Assert.Equal("Empty", cookie.tag);
		Frames(18);
		Assert.StartsWith("ブロック0-17発見", Sprite("Dwarf"));
		x = XY("Dwarf")[0];
		Frames(3);
		// Then it spots the player and moves about 4 units per 3 frames toward it. Touching the
		// player sets StageClear to false.
		Assert.InRange(x - XY("Dwarf")[0], 3.5, 4.5);
		Frames(30);
		Assert.False(Session.GetBoolean("StageClear", true));
	}
}
