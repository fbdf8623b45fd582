/*
 * Loads a SQLite database from an asset bundle into memory and serves queries against it, with an
 * optional per-table cache of SELECT results. Initialize starts the bundle download;
 * OnComplete_Loading opens the database, sets m_LoadCompleted and calls the stored callback.
 * GetQueryResult builds SQL through QueryBuilder. Cached SELECTs are keyed by table and by an MD5
 * of the query text. Any cached write to a table releases and drops that table's cached SELECTs.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;

/// <summary>
/// Local Database Manager
/// </summary>
public class LocalDBManager 
{
	static SQLiteDB m_MainDB = null;

	/// <summary>
	/// Keyed first by table name, then by the 32-character MD5 hex of the query text.
	/// </summary>
	static Dictionary<string, Dictionary<string, SQLiteQuery>> m_dic_QueryResult = new Dictionary<string, Dictionary<string, SQLiteQuery>>();

	static Execution.Delegate m_OnComplete_Initialize;

	public static bool m_LoadCompleted;//SQL db가 로딩되었는지 체크하는 플래그

    public static string m_LastCalledQueryString;

	/// <summary>
	/// Initialize DBManager
	/// </summary>
	public static void Initialize(Execution.Delegate arg_Next)
	{
		// Kept so that OnComplete_Loading can hand control back after the bundle arrives.
		m_OnComplete_Initialize = arg_Next;
		AssetBundleManager mgr = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		mgr.GetSingleAssetBundle("localdb.unity3d", OnComplete_Loading, null);
	}

	/// <summary>
	/// 대상 테이블의 조건에 해당하는 튜플 전부를 결과로 돌려준다.
	/// </summary>
	public static SQLiteQuery GetQueryResult(QueryBuilder.Style arg_Style, string arg_TableName, string arg_Condition, bool RequireCache, params string[] arg_Params)
	{
		QueryBuilder builder = new QueryBuilder();
		builder.m_Style = arg_Style;
		builder.m_TableName = arg_TableName;
		builder.SetCondition(arg_Condition);

		switch (arg_Style)
		{
			case QueryBuilder.Style.SELECT:
				// For SELECT, each parameter is added as one column name.
				for (int loop1 = 0; loop1 < arg_Params.Length; ++loop1)
				{
					builder.Add(arg_Params[loop1]);
				}
				break;
			case QueryBuilder.Style.UPDATE:
			case QueryBuilder.Style.INSERT:
				// For UPDATE and INSERT, parameters come in triples whose third element must parse
				// as an int; with 7 parameters, 7/3 = 2 triples are used and the last one is
				// ignored.
				for (int loop1 = 0; loop1 < arg_Params.Length / 3; ++loop1)
				{
					builder.Add(arg_Params[loop1 * 3], arg_Params[loop1 * 3 + 1], int.Parse(arg_Params[loop1 * 3 + 2]));
				}
				break;
			case QueryBuilder.Style.DELETE:
				break;
			default:
				break;
		}

		if (!RequireCache)
		{
			// The caller owns an uncached query and must Release it, as UserInfoIsEmpty does.
			return new SQLiteQuery(m_MainDB, builder.GetQueryString());
		}

		switch (arg_Style)
		{
			case QueryBuilder.Style.SELECT:
				string key = GetMD5String(builder.GetQueryString());
				if (m_dic_QueryResult.ContainsKey(arg_TableName))
				{
					if (m_dic_QueryResult[arg_TableName].ContainsKey(key))
					{
						// A cache hit returns the same SQLiteQuery object that earlier callers
						// received.
						return m_dic_QueryResult[arg_TableName][key];
					}
				}
				SQLiteQuery result = new SQLiteQuery(m_MainDB, builder.GetQueryString());
				if (m_dic_QueryResult.ContainsKey(arg_TableName))
				{
					m_dic_QueryResult[arg_TableName].Add(key, result);
				}
				else
				{
					Dictionary<string, SQLiteQuery> temp = new Dictionary<string, SQLiteQuery>();
					temp.Add(key, result);
					m_dic_QueryResult.Add(arg_TableName, temp);
				}

				return result;
			case QueryBuilder.Style.UPDATE:
			case QueryBuilder.Style.INSERT:
			case QueryBuilder.Style.DELETE:
				// Writes clear the table's cache so that later SELECTs re-run against the changed
				// data.
				if (m_dic_QueryResult.ContainsKey(arg_TableName))
				{
					foreach (KeyValuePair<string, SQLiteQuery> loop1 in m_dic_QueryResult[arg_TableName])
					{
						loop1.Value.Release();
					}
					m_dic_QueryResult.Remove(arg_TableName);
				}
				return new SQLiteQuery(m_MainDB, builder.GetQueryString());
			default:
				return null;
		}
	}

	public static void ReleaseQuery(SQLiteQuery arg_Query)
	{
		foreach (KeyValuePair<string, Dictionary<string, SQLiteQuery>> pair1 in m_dic_QueryResult)
		{
			foreach(KeyValuePair<string, SQLiteQuery> Pair2 in pair1.Value)
			{
				if(Pair2.Value == arg_Query)
				{
					Pair2.Value.Release();
					// The method returns right after the Remove, so the modified dictionary is
					// never enumerated again.
					m_dic_QueryResult[pair1.Key].Remove(Pair2.Key);
					return;
				}
			}
		}
	}


	/// <summary>
	/// 로컬 DB에 유저 정보가 없으면 true, 아니면 false를 반환.
	/// </summary>
	public static bool UserInfoIsEmpty()
	{
		// Uses an uncached SELECT, so the row is read fresh each time and released here on both
		// paths.
		SQLiteQuery find_user = GetQueryResult(QueryBuilder.Style.SELECT, "User", "id=1", false, "userid");

		if (find_user.Step())
		{
			find_user.Release();
			return false;
		}
		find_user.Release();
		return true;
	}

	/// <summary>
	/// 로컬 DB와 연결한다.
	/// </summary>
	static void OnComplete_Loading(AssetBundle arg_AssetBundle, object arg_Param)
	{
		DevSettingsSO devSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;

		TextAsset COLLECTION = arg_AssetBundle.LoadAsset("LocalDB", typeof(TextAsset)) as TextAsset;

		MemoryStream stream = new MemoryStream();
		stream.Write(COLLECTION.bytes, 0, COLLECTION.bytes.Length);

		m_MainDB = new SQLiteDB();
		// The database lives only in memory, built from the bundled bytes.
		m_MainDB.OpenStream("LocalDB", stream);

		if (arg_AssetBundle != null)
			arg_AssetBundle.Unload(true);

		LogMessage.Print("LocalDB manager has been initialized");

		m_LoadCompleted = true;//DB 다운로드가 완료되면 true로
		// Raises m_LoadCompleted before the callback runs, so code reached from the callback sees
		// the database as ready.
		m_OnComplete_Initialize(true);
	}

	/// <summary>
	/// Convert string into MD5 string
	/// </summary>
	static string GetMD5String(string arg_Source)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(arg_Source);

		MD5CryptoServiceProvider md5hasher = new MD5CryptoServiceProvider();
		byte[] hashbytes = md5hasher.ComputeHash(bytes);

		string hashString = string.Empty;

		for (int loop1 = 0; loop1 < hashbytes.Length; ++loop1)
		{
			// Each byte becomes two lowercase hex digits, e.g. 0x0A gives "a", padded to "0a"; 16
			// bytes give 32 characters.
			hashString += System.Convert.ToString(hashbytes[loop1], 16).PadLeft(2, '0');
		}

		hashString = hashString.PadLeft(32, '0');

		return hashString;
	}

	public delegate void delegate_InitializeComplete();
}
