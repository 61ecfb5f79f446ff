using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the object is currently disabled.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
	
	/// <summary>
	/// What to do when the tween finishes.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction, so -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Condition on which the animation will be played.
	/// </summary>

	public enum Trigger
	{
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
		OnSelectFalse,
	}

	/// <summary>
	/// Type of animation to apply to animation delegates.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0 and sits between the two signed directions.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
