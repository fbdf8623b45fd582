/*
 * Assembles SQL text for one SELECT, INSERT, UPDATE or DELETE on m_TableName. Callers set m_Style
 * and m_TableName, add plain field names for SELECT or field-value pairs for INSERT and UPDATE,
 * optionally set a condition, and then call GetQueryString. GetQueryString also stores its result
 * in LocalDBManager.m_LastCalledQueryString. The two static block helpers step an SQLiteQuery
 * once, run a callback if there is a first row, and then release the query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QueryBuilder
{
    public enum Style
    {
        SELECT,
        UPDATE,
        INSERT,
        DELETE
    }

    public delegate void dlg_CBlock();
    public delegate void dlg_CBlockWithArg(object arg_Params);

    /// <summary>
    /// Defaults to SELECT, the first enum member, when left unset.
    /// </summary>
    public Style m_Style;
    public string m_TableName;

    //************
    // Insert YOOOO!
    public struct ValueInfo
    {
        /// <summary>
        /// Type 0 means the value is inserted as raw SQL text; any other number makes it a quoted,
        /// escaped string.
        /// </summary>
        public ValueInfo(string arg_Value, int arg_Type)
        {
            Value = arg_Value;
            Type = arg_Type;
        }

        public string Value;
        public int Type;
    }
    Dictionary<string, ValueInfo> m_dic_BuildString = new Dictionary<string, ValueInfo>();



    //**************
    // Read YOOOO!
    List<string> m_list_BuildString = new List<string>();

    string m_ConditionString = string.Empty;

    public QueryBuilder()
    {

    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' literal, e.g. it's becomes
    /// it''s; null passes through as null.
    /// </summary>
    public static string EscapeString(string arg_Value)
    {
        if (arg_Value == null)
        {
            return null;
        }
        return arg_Value.Replace("'", "''");
    }

    /// <summary>
    /// The text is appended after WHERE as is; an empty string means no WHERE clause, and null
    /// makes GetQueryString throw on Equals.
    /// </summary>
    public void SetCondition(string arg_Condition)
    {
        m_ConditionString = arg_Condition;
    }
    public void Add(string arg_Field)
    {
        m_list_BuildString.Add(arg_Field);
    }
    /// <param name="arg_Field"> Column </param>
    /// <param name="arg_Value"> 데이터 입력, 배열형태는 - {0,1,2,3,4, n} 이런식으로 작성(','는 아직 없어도 괜찮음</param>
    /// <param name="arg_Type"> STRING =1, INT = 0</param>
    public void Add(string arg_Field, string arg_Value, int arg_Type)
    {
        // Dictionary.Add throws ArgumentException if the same field is added twice.
        m_dic_BuildString.Add(arg_Field, new ValueInfo(arg_Value, arg_Type));
    }

    public string GetQueryString()
    {
        string SelectString = string.Empty;
        string ret = string.Empty;


        switch (m_Style)
        {
            case Style.INSERT:
                {
                    // Columns and values are appended in the same loop over one key list, so they
                    // stay paired; for example, name=("it's",1) and lv=("3",0) give INSERT INTO T
                    // (name,lv) VALUES ('it''s',3).
                    List<string> arg_keys = new List<string>(m_dic_BuildString.Keys);

                    string QueryColumn = string.Empty;
                    string QueryValue = string.Empty;


                    for (int i = 0; i < m_dic_BuildString.Count; i++)
                    {
                        QueryColumn += arg_keys[i];
                        if (m_dic_BuildString[arg_keys[i]].Type == 0)
                        {
                            QueryValue += m_dic_BuildString[arg_keys[i]].Value;
                        }
                        else
                        {
                            QueryValue += string.Format("'{0}'", EscapeString(m_dic_BuildString[arg_keys[i]].Value));
                        }

                        // A comma goes after every item except the last.
                        if (i + 1 == m_dic_BuildString.Count)
                        {

                        }
                        else
                        {
                            QueryColumn += ",";
                            QueryValue += ",";

                        }
                    }
                    ret = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", m_TableName, QueryColumn, QueryValue);
                }
                break;
            case Style.SELECT:
                {
                    for (int i = 0; i < m_list_BuildString.Count; i++)
                    {
                        SelectString += m_list_BuildString[i];
                     
                        if (i + 1 == m_list_BuildString.Count)
                        {
                            continue;
                        }
                        SelectString += ",";
                    }

                    // With no fields added, the column list falls back to *, e.g. SELECT * FROM
                    // Tiles; Add("uid") and Add("cost") give SELECT uid,cost FROM Tiles.
                    ret = string.Format("SELECT {0} FROM {1}", SelectString.Length == 0 ? "*" : SelectString, m_TableName);
                }
                break;
            case Style.UPDATE:
                {
                    List<string> arg_keys = new List<string>(m_dic_BuildString.Keys);

                    // Produces assignments such as UPDATE T SET lv=3,name='a', using the same type
                    // rule as INSERT.
                    ret = "UPDATE " + m_TableName + " SET ";

                    for (int i = 0; i < m_dic_BuildString.Count; i++)
                    {
                        if (m_dic_BuildString[arg_keys[i]].Type == 0)
                        {
                            ret += string.Format("{0}={1}", arg_keys[i], m_dic_BuildString[arg_keys[i]].Value);
                        }
                        else
                        {
                            ret += string.Format("{0}='{1}'", arg_keys[i], EscapeString(m_dic_BuildString[arg_keys[i]].Value));
                        }

                        if (i + 1 == m_dic_BuildString.Count)
                        {

                        }
                        else
                        {
                            ret += ",";
                        }
                    }
                }
                break;
            case Style.DELETE:
                {
                    // Without a condition this statement removes every row of the table.
                    ret = "DELETE FROM " + m_TableName;
                }
                break;
        }



        if (m_ConditionString.Equals(string.Empty))
        {
        }
        else
        {
            ret += string.Format(" WHERE {0}", m_ConditionString);
        }
        // Overwritten on every call, so it holds only the most recent query text.
        LocalDBManager.m_LastCalledQueryString = ret;
        return ret;
    }



    /// <summary>
    /// If there is result, Do this.
    /// Release database connection in here.
    /// </summary>
    /// <param name="arg_Query"></param>
    /// <param name="arg_Block"> Do this if there is result </param>
    public static void ConvinientBlock(SQLiteQuery arg_Query, dlg_CBlock arg_Block)
    {
        // Runs the block at most once, for the first row only, and releases the query whether or
        // not a row was found.
        if (arg_Query.Step())
        {
            arg_Block();
        }

        arg_Query.Release();
    }

    /// <summary>
    /// Same as ConvinientBlock, but passes arg_Params through to the callback.
    /// </summary>
    public static void ConvinientBlockWithArg(SQLiteQuery arg_Query, dlg_CBlockWithArg arg_Block, object arg_Params)
    {
        if (arg_Query.Step())
        {
            arg_Block(arg_Params);
        }

        arg_Query.Release();
    }
}
