/*
 * Declares the direction and enable or disable choices for playing a tween. Each disable condition
 * has the same numeric value as its matching direction.
 */
namespace AnimationOrTween{
	public enum Direction{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	public enum DisableCondition{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}

	public enum EnableCondition{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2
	}
}
