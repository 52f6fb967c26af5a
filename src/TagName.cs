/*
 * Defines every tag twice. TagName holds each tag as a string constant. TagMask holds each tag as
 * a flag in which each tag occupies one bit, listed in the same order as TagName. Code can compare
 * a tag string directly, or combine several tags into one TagMask value and test membership with
 * bitwise operations.
 */
using UnityEngine;

public static class TagName {

	public const string Untagged = "Untagged";
	public const string Respawn = "Respawn";
	public const string Finish = "Finish";
	public const string EditorOnly = "EditorOnly";
	public const string MainCamera = "MainCamera";
	public const string Player = "Player";
	public const string GameController = "GameController";
	public const string UIManager = "UIManager";
	public const string UICamera = "UICamera";
	public const string BackGround = "BackGround";
	public const string Cell = "Cell";
	public const string GameOver = "GameOver";
	public const string Empty = "Empty";
	public const string SoftFloor = "SoftFloor";
	public const string PocketWatch = "PocketWatch";
	public const string Goal = "Goal";
	public const string Warp = "Warp";
	public const string AttackItem = "AttackItem";
	public const string TrapFloor = "TrapFloor";
	public const string Battery = "Battery";
	public const string Bullet = "Bullet";
	public const string TrapWood = "TrapWood";
	public const string Enemy = "Enemy";
	public const string HardFloor = "HardFloor";
	public const string JumpRamp = "JumpRamp";
	public const string NendIcon = "NendIcon";
	public const string NendIcon2 = "NendIcon2";
}

/// <summary>
/// 全タグをLayerMaskにした列挙体
/// </summary>
[System.FlagsAttribute]
public enum TagMask {
	/// <summary>
	/// Bits follow TagName's order: Untagged is bit 0, Respawn bit 1, and so on. A new tag should
	/// be appended with the next shift so existing mask values keep their meaning.
	/// </summary>
	Untagged = 1 << 0,
	Respawn = 1 << 1,
	Finish = 1 << 2,
	EditorOnly = 1 << 3,
	MainCamera = 1 << 4,
	Player = 1 << 5,
	GameController = 1 << 6,
	UIManager = 1 << 7,
	UICamera = 1 << 8,
	BackGround = 1 << 9,
	Cell = 1 << 10,
	GameOver = 1 << 11,
	Empty = 1 << 12,
	SoftFloor = 1 << 13,
	PocketWatch = 1 << 14,
	Goal = 1 << 15,
	Warp = 1 << 16,
	AttackItem = 1 << 17,
	TrapFloor = 1 << 18,
	Battery = 1 << 19,
	Bullet = 1 << 20,
	TrapWood = 1 << 21,
	Enemy = 1 << 22,
	HardFloor = 1 << 23,
	JumpRamp = 1 << 24,
	NendIcon = 1 << 25,
	/// <summary>
	/// NendIcon2 takes bit 26, so the int backing type leaves room for five more tags, the last at
	/// 1 &lt;&lt; 31.
	/// </summary>
	NendIcon2 = 1 << 26,
}
