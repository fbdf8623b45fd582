namespace Veltalor
{
	/// <summary>
	/// 집과 정원사를 잇는 타임스탬프
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// Local time in ticks (100 ns each) as decimal text.
		/// </summary>
		public static string GetTimeStamp()
		{
			return System.DateTime.Now.Ticks.ToString();
		}
	}
}
