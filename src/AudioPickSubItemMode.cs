/// <summary>
/// Serialized by position, so new modes go at the end; inserting shifts every later value in saved
/// data.
/// </summary>
public enum AudioPickSubItemMode
{
	/// <summary>
	/// Disabled.
	/// </summary>
	Disabled,
	
	/// <summary>
	/// Picks random using probabilities.
	/// </summary>
	Random,
	
	/// <summary>
	/// Random, never the same item twice in a row.
	/// </summary>
	RandomNotSameTwice,
	
	/// <summary>
	/// Play the sequence.
	/// </summary>
	Sequence,
	
	/// <summary>
	/// Sequence with random start.
	/// </summary>
	SequenceWithRandomStart,
	
	/// <summary>
	/// All at the same time.
	/// </summary>
	AllSimultaneously,
	
	/// <summary>
	/// Two sounds simultaneously.
	/// </summary>
	TwoSimultaneously,
	
	/// <summary>
	/// Start the loop sequence with first.
	/// </summary>
	StartLoopSequenceWithFirst,
}
