/*
 * Schedules and cancels local push notifications through static calls into an Android Java plugin
 * class, identifying each by its Type number and a uid. Initialize must run first to find the
 * option view whose m_Push flag gates scheduling.
 */
using UnityEngine;
using System;
using OwlLibForUnity;

public class NotificationManager
{
	public enum Type
	{
		TREASURE,
		TOWNHALL
	}

	static rootview_Option option;

	public NotificationManager()
	{
	}

	public static void Initialize()
	{
		option = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Option").GetComponent<rootview_Option>();
	}

	public static void Regist(double arg_Seconds, Type arg_Type, long arg_Uid = 0)
	{
		if(!option.m_Push)
			return;

		string Title = null;
		string Message = null;

		switch(arg_Type)
		{
			case Type.TREASURE :
				Title = TextConvertor.Load(2424);
				Message = TextConvertor.Load(2425);
				break;
			case Type.TOWNHALL :
				Title = TextConvertor.Load(2017);
				Message = TextConvertor.Load(2018);
				break;
		}
		using (AndroidJavaClass pushPlugin = new AndroidJavaClass("com.veltalor.dev.kor.LocalPushNotificationManager"))
		{
			// Seconds become milliseconds, e.g. 90.5 gives 90500; the Type and the uid are cast to
			// int for the plugin.
			pushPlugin.CallStatic("Register", (int)arg_Type, (int)arg_Uid, Title, Message, (int)(arg_Seconds * 1000));
		}
	}

	public static void Cancel(Type arg_Type, long arg_Uid = 0)
	{
		// Cancel is not gated by m_Push, so removal still works after pushes are turned off.
		using (AndroidJavaClass pushPlugin = new AndroidJavaClass("com.veltalor.dev.kor.LocalPushNotificationManager"))
		{
			pushPlugin.CallStatic("Remove", (int)arg_Type, (int)arg_Uid);
		}
	}

	public static void Clear()
	{

	}



}
