namespace AnimationOrTween
{
	/// <summary>
	/// When the animation should disable the target game object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The game object will be disabled after playing the animation in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// The game object will never be disabled.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// The game object will be disabled after playing the animation forward.
		/// </summary>

		DisableAfterForward = 1
	}
}
