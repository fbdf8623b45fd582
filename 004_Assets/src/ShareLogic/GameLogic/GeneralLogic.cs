using System;

namespace ShareLogic.GameLogic
{
	// game formulas shared with the server
	public static class GeneralLogic
	{
		// stars to finish now: one star per started interval of the time left
		public static int CalucateNeedCashWithIntervalPerCash(double arg_LeftSec, TimeSpan arg_IntervalPerCash)
		{
			// Zero or negative time left, or a non-positive interval, costs nothing. This also
			// keeps the division below from dividing by zero.
			if (arg_LeftSec <= 0 || arg_IntervalPerCash.TotalSeconds <= 0)
				return 0;
			// For example, 610 s left at 300 s per star is 2.03, which rounds up to 3 stars.
			return (int)Math.Ceiling(arg_LeftSec / arg_IntervalPerCash.TotalSeconds);
		}

		public static int CalucateNeedCashWithIntervalPerCash(TimeSpan arg_Left, TimeSpan arg_IntervalPerCash)
		{
			return CalucateNeedCashWithIntervalPerCash(arg_Left.TotalSeconds, arg_IntervalPerCash);
		}

		// exp of a dessert made for another mandrake: the given percent of its exp
		public static int CalculateDessertExp(int arg_Exp, int arg_Percent)
		{
			// This is integer maths with the multiply done first, so 75 exp at 30% is 2250 / 100 =
			// 22, and the remainder is dropped.
			return arg_Exp * arg_Percent / 100;
		}
	}
}
