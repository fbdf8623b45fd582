/*
 * Keeps a small JSON key-value store in LocalData.cfg under the persistent data path. Initialize
 * creates the file with a version entry when it is missing, then parses it into m_JSONRoot. Write
 * changes the in-memory root and rewrites the whole file. Read serves values from memory only.
 */
using SimpleJSON;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

using UnityEngine;
public class LocalDataWriter
{
    static string m_FilePath = string.Empty;

    static FileStream m_fs_LocalData;
    static JSONNode m_JSONRoot;

    /// <summary>
    /// JSON 파일을 로드하여 m_JSONRoot에 넣는다.
    /// </summary>
	public static void Initialize()
	{
		m_FilePath = string.Format("{0}/{1}", Application.persistentDataPath, "LocalData.cfg");

		if (!File.Exists(m_FilePath))
		{
			// A new file gets a minimal JSON object, so the parse below always has something to
			// read.
			m_fs_LocalData = new FileStream(m_FilePath, FileMode.Create);
			string SourceStr = "{\"version\": \"1.0\" }";
			byte[] SourceByte = StringToByte(SourceStr);

			m_fs_LocalData.Write(SourceByte, 0, SourceByte.Length);
		}
		else
		{
			m_fs_LocalData = new FileStream(m_FilePath, FileMode.Open);
		}
		

		byte[] SourceByte2 = new byte[m_fs_LocalData.Length];
		// The stream sits past the bytes just written, or at the start of an opened file; seeking
		// keeps both cases the same.
		m_fs_LocalData.Seek(0, SeekOrigin.Begin);
		m_fs_LocalData.Read(SourceByte2, 0, (int)m_fs_LocalData.Length);

		m_JSONRoot = JSON.Parse(ByteToString(SourceByte2));
        
		m_fs_LocalData.Close();
	}

    /// <summary>
    /// m_JSONRoot에 Key- Data 저장
    /// </summary>
	public static void Write(string arg_Key, string arg_Data)
    {
        if (!IsItInitialized()) return;

        m_JSONRoot[arg_Key] = arg_Data;
		byte[] SourceByte2 = StringToByte(m_JSONRoot.ToString());

		// Opens the file again on every write, since Initialize closed its stream.
		m_fs_LocalData = new FileStream(m_FilePath, FileMode.Open);
		m_fs_LocalData.Seek(0, SeekOrigin.Begin);
		m_fs_LocalData.Write(SourceByte2, 0, SourceByte2.Length);
		// Truncates the file to the new length, so a shorter document leaves no stale trailing
		// bytes.
		m_fs_LocalData.SetLength(SourceByte2.Length);
        
		m_fs_LocalData.Close();
    }

    /// <summary>
    /// m_JSONRoot에 Key로 조회한 Data
    /// </summary>
	public static string Read(string Key)
    {
        if (!IsItInitialized()) return null;

        return m_JSONRoot[Key];
    }

	static bool IsItInitialized()
    {
        // The field stays set after Close, so this only tells whether Initialize ever ran.
        if (m_fs_LocalData == null)
        {
            LogMessage.Print("LocalDataWrite has not been initialized!");
            return false;
        }
        return true;
    }

	static string ByteToString(byte[] strByte)
	{
		string str = Encoding.UTF8.GetString(strByte);
		return str;
	}
	/// <summary>
	/// string을 byte로
	/// </summary>
	static byte[] StringToByte(string str)
	{
		byte[] byteArray = Encoding.UTF8.GetBytes(str);
		return byteArray;
	}
}
