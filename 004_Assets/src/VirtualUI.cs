using UnityEngine;

// world-space UI over the buildings (the "VirtualUI" root): one group per popup that is open
public static class VirtualUI
{
	public static bool m_TownHallBG;

	static void SetActive(string arg_Name, bool arg_Active)
	{
		// Finds the "VirtualUI" root by name on every call; the named group must exist under it.
		ObjectFinder.Seek(GameObject.Find("VirtualUI"), arg_Name).SetActive(arg_Active);
	}

	public static void SetTownhallVUI(bool arg_Active)
	{
		// Kept so other code can read whether the town hall group is on.
		m_TownHallBG = arg_Active;
		SetActive("vui_TownHall", arg_Active);
	}

	public static void SetFactoryVUI(bool arg_Active)
	{
		SetActive("vui_Factory", arg_Active);
	}

	public static void SetBasicFactoryVUI(bool arg_Active)
	{
		SetActive("vui_BasicFactory", arg_Active);
	}

	public static void SetUpgradeVUI(bool arg_Active)
	{
		SetActive("vui_Upgrade", arg_Active);
	}
}
