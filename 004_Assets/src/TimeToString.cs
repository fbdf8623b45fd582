using System;

// durations as the DB writes them ("hh:mm:ss") and as the timers show them
public static class TimeToString
{
	public static int StringToSec(string arg_Time)
	{
		// Null or empty means no duration, so it returns 0 seconds.
		if (string.IsNullOrEmpty(arg_Time))
			return 0;
		return (int)TimeSpan.Parse(arg_Time).TotalSeconds;
	}

	public static string SecToString(int arg_Sec)
	{
		// Negative values clamp to 0, so the timer shows "00:00:00".
		if (arg_Sec < 0)
			arg_Sec = 0;
		// Hours do not wrap at 24: 90061 s gives "25:01:01".
		return string.Format("{0:00}:{1:00}:{2:00}", arg_Sec / 3600, (arg_Sec / 60) % 60, arg_Sec % 60);
	}

	// time left until arg_End, empty once it has passed (rootview_TownHall stops its countdown then)
	public static string DateTimeToString(DateTime arg_End)
	{
		return arg_End <= DateTime.Now ? string.Empty : SecToString((int)(arg_End - DateTime.Now).TotalSeconds);
	}
}
