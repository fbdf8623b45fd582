using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectFinder
{

    public enum RootViewName
    {
        //************************
        // Common
        rootview_MenuBar,
        rootview_UserInfo,

        //************************
        // InGame
        rootview_Dialog,


    }

    //****************************
    // Query
    static Dictionary<string, GameObject> m_ObjectLookUpTable = new Dictionary<string, GameObject>();


    public ObjectFinder()
    {

    }

    /// <summary>
    /// 씬 상의 Object 찾기
    /// </summary>
    /// <param name="ObjectName">찾고자 하는 오브젝트의 이름</param>
    /// <returns> gameObject </returns>
    public static GameObject Seek(string ObjectName)
    {

        // Cached entries are returned without looking again. Call ClearObjectLookupTable when the
        // scene's objects are replaced.
        if (m_ObjectLookUpTable.ContainsKey(ObjectName))
        {
            return m_ObjectLookUpTable[ObjectName];
        }
        else
        {
            // GameObject.Find sees only active objects. Misses are not cached, so a missing name
            // is searched for again on every call.
            GameObject ret = GameObject.Find(ObjectName);
            if (ret != null)
            {
                // Keyed by name, so the first object found under a name is returned for it from
                // then on.
                m_ObjectLookUpTable.Add(ObjectName, ret);
                return ret;
            }
            else
            {
                LogMessage.Print("Can't find objet what you want.");
            }
        }

        return null;
    }

    /// <summary>
    /// 지정된 Root Object로부터 탐색
    /// </summary>
    /// <param name="arg_Root">탐색하려는 Root Object</param>
    /// <param name="arg_Params">..</param>
    /// <returns> 탐색한 오브젝트 </returns>
    public static GameObject Seek(GameObject arg_Root, params string[] arg_Params)
    {
        // Each parameter names one child level, e.g. (root, "A", "B") returns root/A/B. Once a
        // level is missing, the result stays null.
        Transform ret = arg_Root.transform;
        for (int i = 0; i < arg_Params.Length; i++)
        {
            if (ret == null)
            {
                break;
            }
            ret = ret.FindChild(arg_Params[i]);
        }

        if (ret == null)
        {
            return null;
        }

        return ret.gameObject;
    }

    /// <summary>
    /// 지정된 Root Object로부터 Object를 탐색후 그 최상단의 구성을 읽어온다. (Root Object를 return하는게 아님)
    /// 
    /// </summary>
    /// <param name="arg_Root">탐색하려는 Root Object</param>
    /// <param name="arg_ObjectName">찾으려는 오브젝트 이름</param>
    /// <returns> "찾으려는 오브젝트" 개체 </returns>
    public static GameObject SeekThrough(GameObject arg_Root, string arg_ObjectName)
    {
        // 재귀적 함수  - arg_Root의 자식 나열-> 자식이 arg_Name이 아니면 자식의 자식 탐색.
        // 검색 대상을 포함하는 오브젝트를 리턴.
        foreach (Transform each in arg_Root.transform)
        {
            // Searches depth first in child order. The root itself is never compared. Returns the
            // first match, or null if there is none.
            if (each.gameObject.name.Equals(arg_ObjectName))
            {
                return each.gameObject;
            }
            else
            {
                GameObject ret = SeekThrough(each.gameObject, arg_ObjectName);
                if (ret != null)
                    return ret;
            }
        }
        return null;

    }

    /// <summary>
    /// RootView 아래에 있는 자식 View 찾기 
    /// </summary>
    /// <param name="arg_Name">찾고자하는 View의 이름</param>
    /// <returns></returns>
    public static GameObject SeekRootView(RootViewName arg_Name)
    {
        // Needs an active object named "UI". The enum member's name must match the child's name
        // exactly, so renaming a member breaks its lookup.
        return ObjectFinder.Seek(GameObject.Find("UI"), arg_Name.ToString());
    }

    /// <summary>
    /// find했던 object들의 테이블 정리
    /// </summary>
    public static void ClearObjectLookupTable()
    {
        m_ObjectLookUpTable.Clear();
    }
}
