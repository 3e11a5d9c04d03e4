namespace AnimationOrTween
{
	/// <summary>
	/// Which direction to animate the object.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Play in reverse.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle based on the current direction.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play forward.
		/// </summary>

		Forward = 1
	}
}
