/*
 * Keeps a flat JSON object of string values in a text file and mirrors it in memory. Both
 * constructors set the path and then call Initialize. Initialize creates the file with
 * {"SaveData": "false"} if it is absent, and in either case parses the whole file into m_JSONRoot
 * through Initialize2nd. Read serves values from memory only, while Write updates memory and
 * rewrites the entire file each time. Filesystem exceptions from creating or writing are rethrown
 * as the same type with a short message that wraps the original.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SimpleJSON;

public class LocalDataHandler
{
    /// <summary>
    /// Set only by Initialize2nd after the file is parsed; Read and Write do nothing until it is
    /// true.
    /// </summary>
    private bool m_LocalData;
    private JSONNode m_JSONRoot;
    string Path = string.Empty;

    public string FileName { get; private set; }
    public bool SaveData { get; private set; }
    /// <summary>
    /// 기본 로컬파일(LocalData.txt)의 경로 설정
    /// </summary>
    public LocalDataHandler()
    {
        InsertPath();
        Initialize();
    }

    /// <summary>
    /// Counts the top-level entries, including SaveData when present.
    /// </summary>
    public int DataCount()
    {
        return m_JSONRoot.Count;
    }
    /// <summary>
    /// 로컬파일의 경로 설정
    /// </summary>
    /// <param name="filename">로컬 파일의 명칭</param>
    public LocalDataHandler(string filename, bool isResource = false)
    {
        InsertPath(filename, isResource);
        Initialize();
    }

    /// <summary>
    /// Points Path at another file only for the delete, then restores Path and FileName, so this
    /// handler keeps using its own file; the in-memory data is left untouched and a missing file is
    /// ignored.
    /// </summary>
    public void RemoveFile(string filename, bool isResource = false)
    {
        string prevPath = Path;
        string prevFileName = FileName;
        InsertPath(filename, isResource);

        if (File.Exists(Path))
        {
            File.Delete(Path);
        }

        Path = prevPath;
        FileName = prevFileName;
    }

    /// <summary>
    /// Removes the key in memory only; the file changes on the next Write.
    /// </summary>
    public void RemoveJSON(string key)
    {
        if (m_JSONRoot != null)
        {
            m_JSONRoot.Remove(key);
        }
    }

    /// <summary>
    /// 로컬 파일 데이터 쓰기 함수
    /// </summary>
    /// <param name="Key">데이터 저장 키값</param>
    /// <param name="Data">데이터 저장 값</param>
    public void Write(string arg_Key, string arg_Data)
    {
        if (IsItInitialized() == false)
        {
            return;
        }

        // Each write marks SaveData as "true", so a file that has been written to once can be told
        // apart from a freshly created one.
        m_JSONRoot[arg_Key] = arg_Data;
        m_JSONRoot["SaveData"] = "true";

        byte[] bytes = StringToByte(m_JSONRoot.ToString());


        try
        {
            // FileMode.Create truncates an existing file, so the full serialized object replaces
            // the old contents; for example, writing Name and then Level produces a file holding
            // both keys plus SaveData.
            using (FileStream fs = new FileStream(Path, FileMode.Create))
            {
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(bytes, 0, bytes.Length);
                fs.Seek(bytes.Length, SeekOrigin.Begin);
                fs.Flush();
            }
        }
        catch (DirectoryNotFoundException dNExp)
        {
            throw new System.IO.DirectoryNotFoundException("Directory Not Found", dNExp);
        }
        catch (DriveNotFoundException dNExp)
        {
            throw new DriveNotFoundException("Drive Not Found", dNExp);
        }
        catch (EndOfStreamException eExp)
        {
            throw new EndOfStreamException("End Of Stream", eExp);
        }
        catch (FileLoadException fLExp)
        {
            throw new FileLoadException("Fail file Load", fLExp);
        }
        catch (FileNotFoundException fNExp)
        {
            throw new FileNotFoundException("File Not Found", fNExp);
        }
        catch (PathTooLongException pTExp)
        {
            throw new PathTooLongException("Path Too Long", pTExp);
        }

    }
    /// <summary>
    /// 로컬 파일 데이터 읽기 함수
    /// </summary>
    /// <param name="Key">데이터 저장 키값</param>
    public string Read(string Key)
    {
        // Returns null if the file was never loaded; otherwise returns the in-memory value cast to
        // string, without re-reading the file.
        if (IsItInitialized() == false)
        {
            return null;
        }

        return (string)m_JSONRoot[Key];
    }

    //로컬 경로 제작
    /// <summary>
    /// 로컬 파일의 저장 경로 설정
    /// </summary>
    /// <param name="filename">로컬 파일의 명칭</param>
    private void InsertPath(string filename = "LocalData", bool isResource = false)
    {
        FileName = filename;
        if (isResource == false)
        {
            // The default name gives <persistentDataPath>/LocalData.txt; the resource form nests
            // the file in a folder of the same name, such as .../Resources/Items/Items.txt.
            Path = string.Format("{0}/{1}.{2}", UnityEngine.Application.persistentDataPath, filename, "txt");
        }
        else
        {
            Path = string.Format("Assets/_Syderex/ResourcesTable/InGame/Resources/{0}/{1}.{2}", filename, filename, "txt");
        }

    }
    //초기화
    /// <summary>
    /// 로컬 파일 검색 후 없으면 생성, 있으면 Data를 불러옴.
    /// </summary>
    private void Initialize()
    {
        if (File.Exists(Path) == false)
        {
            try
            {
                using (FileStream fs = new FileStream(Path, FileMode.Create))
                {
                    // The seed object is written first and then read back from the same stream, so
                    // a new file and an existing one go through the same parse.
                    string data = "{\"SaveData\": \"false\" }";
                    byte[] _data = StringToByte(data);
                    fs.Write(_data, 0, _data.Length);
                    Initialize2nd(fs);
                }
            }
            catch (DirectoryNotFoundException dNExp)
            {
                throw new DirectoryNotFoundException("Directory Not Found", dNExp);
            }
            catch (DriveNotFoundException dNExp)
            {
                throw new DriveNotFoundException("Drive Not Found", dNExp);
            }
            catch (PathTooLongException pTExp)
            {
                throw new PathTooLongException("Path Too Long", pTExp);
            }

        }
        else
        {
            try
            {

                using (FileStream fs = new FileStream(Path, FileMode.Open))
                {
                    Initialize2nd(fs);

                }


            }
            catch (DirectoryNotFoundException dNExp)
            {
                throw new DirectoryNotFoundException("Directory Not Found", dNExp);
            }
            catch (DriveNotFoundException dNExp)
            {
                throw new DriveNotFoundException("Drive Not Found", dNExp);
            }
            catch (FileLoadException fLExp)
            {
                throw new FileLoadException("Fail file Load", fLExp);
            }
            catch (FileNotFoundException fNExp)
            {
                throw new FileNotFoundException("File Not Found", fNExp);
            }
            catch (PathTooLongException pTExp)
            {
                throw new PathTooLongException("Path Too Long", pTExp);
            }
        }
    }

    private void Initialize2nd(FileStream fs)
    {
        // Reads the whole file into one buffer from the start, decodes it as UTF-8 and parses it;
        // the stream is closed here even though the caller's using block also disposes it.
        byte[] byteArray = new byte[fs.Length];
        fs.Seek(0, SeekOrigin.Begin);
        fs.Read(byteArray, 0, (int)fs.Length);

        m_JSONRoot = JSON.Parse(ByteToString(byteArray));

        m_LocalData = true;
        fs.Close();

    }

    private bool IsItInitialized()
    {
        if (m_LocalData == false)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// byte[] 형식을 String 형식으로 바꾸기
    /// </summary>
    /// <param name="strByte">Byte 형식</param>
    /// <returns></returns>
    private string ByteToString(byte[] strByte)
    {
        string str = Encoding.UTF8.GetString(strByte);
        return str;
    }
    /// <summary>
    /// string 형식을 byte[]형식으로 바꾸기
    /// </summary>
    /// <param name="str">string 형식</param>
    /// <returns></returns>
    private byte[] StringToByte(string str)
    {
        byte[] StrByte = Encoding.UTF8.GetBytes(str);
        return StrByte;
    }
}
