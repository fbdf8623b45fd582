/*
 * Print returns immediately when the static m_Show switch is false.
 */
using UnityEngine;

public class LogMessage
{
    public static bool m_Show = true;


    public static void Print(string arg_Message)
    {
        if (m_Show == false)
        {
            return;
        }
    }

}
