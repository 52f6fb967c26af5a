using System;

/// <summary>
/// Tile flags
/// </summary>
[Flags]
public enum tk2dTileFlags : int {
	/// <summary>
	/// Flags use bits 24 to 26 only; bits 0 to 23 stay clear, FlipX being 16777216.
	/// </summary>
	None  = 0,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26
}
