/*
 * Save forwards to SaveUserInfo; neither that method nor Initialize contains any statements.
 */
using UnityEngine;

using OwlLibForUnity;

public class SaveManager
{
	public SaveManager()
	{
	}

	public static void Initialize()
	{
	}

	public static void Save()
	{
		SaveUserInfo();
	}

	static void SaveUserInfo()
	{
	}
}
