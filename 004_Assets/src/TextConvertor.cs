/*
 * Looks up localized strings in the local database's TextConvertor table by textuid, reading the
 * column named after the system language, such as Korean or English. When placed on a UILabel,
 * Awake fills it with text m_TextNum once the database has loaded. Reserved_Word then substitutes
 * the player's nickname or town name.
 */
using UnityEngine;
using System.Text;
using PublicSource;

public class TextConvertor : MonoBehaviour {

	public int m_TextNum = 1;

	private static string m_Language = string.Empty;

	void Awake()
	{
		if(m_Language == string.Empty) {
			m_Language = Application.systemLanguage.ToString();
		}  

		if (LocalDBManager.m_LoadCompleted && gameObject.GetComponent<UILabel>()!=null)
			gameObject.GetComponent<UILabel>().text = Load(m_TextNum);
	}

	public static void SetLanguage()
	{
		m_Language = Application.systemLanguage.ToString();
	}

	public static string Load(int num)
	{
		string str = string.Empty;
		if (m_Language == string.Empty) SetLanguage();

		// The selected column is the language name; when no row matches, the empty string is
		// returned.
		SQLiteQuery Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TextConvertor", string.Format("textuid={0}", num), false, new string[]{ m_Language });

		if (Query.Step())
		{
			str = Reserved_Word(Query.GetString(m_Language));
			Query.Release();
		}

		return str;
	}

	public static string Reserved_Word(string str)
	{
		StringBuilder temp = new StringBuilder();
		string result = string.Empty;

		// "Hi {username}!" splits into "Hi " and "username}!", giving "Hi " plus the nickname plus
		// "!"; the loop stops after the first such token, and any piece containing 0 returns the
		// input unchanged.
		string[] TempSplitString1 = str.Split('{');
		if(TempSplitString1.Length > 1)
		{
			for(int i = 0; i < TempSplitString1.Length; i++)
			{
				string[] TempSplitString2 = TempSplitString1[i].Split('}');

				if(TempSplitString2[0].Contains("0")) 
					return str;
				else if(TempSplitString2[0].Contains("username"))
				{
					temp.Append(UserInfoManager.m_NickName).Append(TempSplitString2[1]);
					break;
				}
				else if(TempSplitString2[0].Contains("townname"))
				{
					temp.Append(UserInfoManager.m_TownName).Append(TempSplitString2[1]);
					break;
				}
				else
					temp.Append(TempSplitString2[0]);
			}
			result = temp.ToString();
		}
		else
			result = str;
		
		// After substitution, Korean text also goes through Korean.ReplaceJosa.
		if (m_Language == "Korean")
			return Korean.ReplaceJosa (result);

		return result;
	}
}
