/*
 * Runs named one-shot delayed callbacks through coroutines and keeps them on wall-clock time
 * across application pauses. Wait records each name's callback and end time in coroutines and its
 * running coroutine in m_Routines. On pause every routine is stopped, and on resume each is
 * restarted with the seconds left until its stored end time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Timer : MonoBehaviour
{
    public delegate void delegate_Next();

    private struct CoroutineTime
    {
        public delegate_Next m_Next;
        public DateTime m_EndTime;

        public CoroutineTime(delegate_Next arg_Next, float m_Time)
        {
            m_Next = arg_Next;
            // Seconds are truncated to whole numbers, so a 2.7-second wait stores an end time 2
            // seconds ahead.
            m_EndTime = DateTime.Now.AddSeconds((int)m_Time);
		}
    }

    private Dictionary<string, CoroutineTime> coroutines = new Dictionary<string, CoroutineTime>();
    private Dictionary<string, Coroutine> m_Routines = new Dictionary<string, Coroutine>();

    public void Wait(string arg_CoroutineName, float arg_Time, delegate_Next arg_NextEvent)
    {
        // A name that is already waiting is ignored, keeping its original time and callback.
        if (coroutines.ContainsKey(arg_CoroutineName))
        {
            return;
        }
        else
        {
            m_Routines[arg_CoroutineName] = StartCoroutine(local_Wait(arg_CoroutineName, arg_Time, arg_NextEvent));
            coroutines[arg_CoroutineName] = new CoroutineTime(arg_NextEvent, arg_Time);
        }
    }

    /// <summary>
    /// Cancels without invoking the callback; unknown names are ignored.
    /// </summary>
    public void Stop(string arg_CoroutineName)
    {
        if (coroutines.ContainsKey(arg_CoroutineName))
        {
            StopRoutine(arg_CoroutineName);
            coroutines.Remove(arg_CoroutineName);
        }
    }

    void OnApplicationPause(bool arg_Pause)
    {
        foreach (KeyValuePair<string, CoroutineTime> key_Value in coroutines)
        { 
            if (arg_Pause == true)
            {
                StopRoutine(key_Value.Key);
            }
            else
            {
                // Remaining time is clamped at 0 and truncated, e.g. 4.9 seconds left restarts as
                // a 4-second wait.
                double fResultSeconds = (key_Value.Value.m_EndTime - DateTime.Now).TotalSeconds;

                if (fResultSeconds < 0 )
                {
                    fResultSeconds = 0;
                }

                m_Routines[key_Value.Key] = StartCoroutine(local_Wait(key_Value.Key, (int)fResultSeconds, key_Value.Value.m_Next));
            }
        }
    }

    private void StopRoutine(string arg_CoroutineName)
    {
        Coroutine routine;
        if (m_Routines.TryGetValue(arg_CoroutineName, out routine) && routine != null)
            StopCoroutine(routine);
        m_Routines.Remove(arg_CoroutineName);
    }

    private IEnumerator local_Wait(string arg_CoroutineName, float arg_Time, delegate_Next arg_NextEvent)
    {
        yield return new WaitForSeconds(arg_Time);
        // Both entries are removed before the callback, so the callback can call Wait again with
        // the same name.
        coroutines.Remove(arg_CoroutineName);
        m_Routines.Remove(arg_CoroutineName);
        arg_NextEvent();
    }
}
