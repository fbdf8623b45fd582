// Stand-in for the Korean josa helper (PublicSource.Korean) that TextConvertor calls:
// picks the particle of a pair such as "을(를)" by whether the syllable before it ends in a consonant.
using System.Text.RegularExpressions;

namespace PublicSource
{
	public static class Korean
	{
		static readonly Regex m_Pair = new Regex(@"(.)(을|이|은|과|으로|아|이라|이나)\((를|가|는|와|로|야|라|나)\)");

		public static string ReplaceJosa(string text)
		{
			return m_Pair.Replace(text, m =>
			{
				char c = m.Groups[1].Value[0];
				bool final = c >= '가' && c <= '힣' && (c - '가') % 28 != 0;
				if (m.Groups[2].Value == "으로" && final && (c - '가') % 28 == 8)
					final = false; // ㄹ 받침 뒤에는 "로"
				return m.Groups[1].Value + (final ? m.Groups[2].Value : m.Groups[3].Value);
			});
		}
	}
}
