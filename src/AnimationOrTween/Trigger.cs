namespace AnimationOrTween
{
	/// <summary>
	/// How the tween should be activated.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick is 0, the default Trigger; later values follow declaration order.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
