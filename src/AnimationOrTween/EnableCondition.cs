namespace AnimationOrTween
{
	/// <summary>
	/// DoNothing is 0, so an unset EnableCondition does nothing.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing. The object is assumed to be enabled.
		/// </summary>

		DoNothing,
		/// <summary>
		/// Enable the object and play with the direction / speed given.
		/// </summary>

		EnableThenPlay,
	}
}
