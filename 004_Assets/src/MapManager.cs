using UnityEngine;

// town map state shared by the scene: map size, tile colliders, quest buttons over the buildings, the main UI
public static class MapManager
{
	public struct Size
	{
		public int Width;
		public int Height;
	}

	/// <summary>
	/// This stays zero until SetMapSize runs, which Map.Active does.
	/// </summary>
	public static Size prop_Size { get; private set; }
	static bool m_QuestButtonEnabled = true;

	public static void Initialize()
	{
		m_QuestButtonEnabled = true;
	}

	public static void SetMapSize(int arg_Width, int arg_Height)
	{
		prop_Size = new Size { Width = arg_Width, Height = arg_Height };
	}

	public static void ToggleTileCollider(bool arg_Show)
	{
		GameObject.Find("Map").GetComponent<Map>().ToggleTileCollider(arg_Show);
	}

	// quest/new badges over the buildings: each building script answers SwitchQuest(bool)
	public static void EnableQuestButton(bool arg_Enable, bool arg_Refresh)
	{
		// The flag is kept even without a refresh, and the next RefreshQuestButton uses it.
		m_QuestButtonEnabled = arg_Enable;
		if (arg_Refresh)
			RefreshQuestButton();
	}

	public static void RefreshQuestButton()
	{
		GameObject go_Objects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects");
		// Only direct children of each group under Objects are told, and ones without SwitchQuest
		// are skipped.
		foreach (Transform group in go_Objects.transform)
			foreach (Transform t in group)
				t.gameObject.SendMessage("SwitchQuest", m_QuestButtonEnabled, SendMessageOptions.DontRequireReceiver);
	}

	public static void Show_MainUI(bool arg_Show, string arg_Except = "none")
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").SetActive(arg_Show);
	}
}
