namespace AnimationOrTween {
	
	/// <summary>
	/// The direction of the trigger event
	/// </summary>
	public enum Direction {
		/// <summary>
		/// Reverse, Toggle, Forward are -1, 0, 1; DisableCondition uses the same signs for its
		/// matching directions.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Should the target be disabled upon triggering the event?
	/// </summary>
	public enum DisableCondition {
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the target object is initially disabled?
	/// </summary>
	public enum EnableCondition {
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
