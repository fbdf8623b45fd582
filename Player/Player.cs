// Player: the host's part of Unity for the VELROVIK client, and no more.
// It builds each scene's root objects (the scene files are not in the first commit), loads 0_Logo
// (which loads 1_Update, whose builder starts the patch), then runs frames and
// between frames takes commands on stdin: click PATH, call PATH Method [arg], input PATH text,
// frames N, show [PATH], quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	const float FRAME = 1f / 30f;
	static bool s_Quit;

	// the objects each scene has at its root; the rest is found (and made) by name as the scripts ask
	public static void RegisterScenes()
	{
		UnityHost.RegisterScene("0_Logo", () => SceneManager.LoadScene("1_Update"));	// what the logo scene did (also when the game goes back to it)
		UnityHost.RegisterScene("1_Update", () =>
		{
			if (Undisposables.m_NetworkManager == null)
			{
				GameObject undisposables = new GameObject("Undisposables");
				foreach (string child in new[] { "NetworkManager", "AssetResourcePool", "SpineResourcePool", "AssetBundleManager" })
					new GameObject(child).transform.SetParent(undisposables.transform);
				undisposables.AddComponent<Undisposables>();
			}
			GameObject.Find("UI/rootview_Maintenence").AddComponent<rootview_Maintenance>();	// the maintenance window's button
			// the logo scene started the patch once 1_Update was loaded
			GameObject.Find("System/Tools/SceneManager").AddComponent<SceneManager_Update>().Invoke("StartUpdate", 0f);
		});
		UnityHost.RegisterScene("2_Title", () => GameObject.Find("System/Tools/SceneManager").AddComponent<SceneManager_Title>());
		UnityHost.RegisterScene("3_Character", () => { });
		UnityHost.RegisterScene("4_GamePlay", () =>
		{
			// the scene's scroll bars with the list each one follows (inspector data)
			foreach (string view in new[] { "UI/rootview_Mailbox/Root/view_Mail/view_Scroll", "UI/rootview_Mailbox/Root/view_Notice/view_Scroll" })
				ScrollBar(view + "/scrbar_Temp", view + "/List");
			// the scene's inspector data: the character spines the resource pool dresses
			GameObject.Find("ObjectsReference").GetComponent<ObjectsReference>().m_list_CharacterSpines =
				new List<Spine.Unity.SkeletonAnimation> { GameObject.Find("ObjectsReference/Character").GetComponent<Spine.Unity.SkeletonAnimation>() };
			BuildFromList("4_GamePlay.txt");
			// the collect animation prefabs: the script is on their part Ani (not on the blank root named after it), with its inspector references
			foreach (string prefab in new[] { "Prefabs/ProductAnimation", "Prefabs/ProductAnimation2" })
			{
				GameObject root = (GameObject)Resources.Load(prefab);
				UnityEngine.Object.DestroyImmediate(root.GetComponent<ProductAnimation>());
				Transform ani = root.transform.Find("Ani");
				ProductAnimation animation = ani.GetComponent<ProductAnimation>();
				animation.ProductImage = ani.Find("ProductImage").gameObject;
				animation.CollectPosition = ani.Find("CollectPosition").gameObject;
				animation.CollectTempPos = ani.Find("CollectPosition/CollectTempPos").gameObject;
			}
			GameObject.Find("Viewport/Map").GetComponent<Map>().Generate(24);	// the map's tiles, made in the editor for the largest town (24x24)
			for (int i = 1; i <= 4; i++)	// the basic factories' ids (inspector data); child 1 is the building's spine
				GameObject.Find("Viewport/Objects/BasicFactories/BasicFactory_" + i).GetComponent<BasicFactory>().UID = i;
			foreach (string window in new[] { "UI/rootview_Store/Root/view_SlotBase", "UI/rootview_Inventory/Root/view_SlotBase" })
				ScrollBar(window, window + "/view_SlotContainer");
			ScrollBar("UI/rootview_TownHall/Root/view_info/[group_eco]/[eco_scroll]", "UI/rootview_TownHall/Root/view_info/[group_eco]/[eco_list]");
			ScrollBar("UI/rootview_EnabledContents/Root/scrbar_Temp", "UI/rootview_EnabledContents/Root/view_SlotContainer");
			for (int i = 0; i < 5; i++)	// the gacha's multi draw summary: a cell per draw (HouseGachaShop.multi_count), each with its rank's five stars
				for (int star = 0; star < 5; star++)
					Make(string.Format("UI/rootview_Gacha/Root/view_gatcha_result/[group_get_list]/[list]/{0}/[group_rank]/{1}", i, star));
			BuildingPrefab("Prefabs/Deco");
			BuildingPrefab("Prefabs/Seed", 2);	// a house and a factory stand on 2x2 tiles
			BuildingPrefab("Prefabs/Seed_Factory", 2);
			BuildingPrefab("Prefabs/Tile");
			view_MandrakeDetail detail = (view_MandrakeDetail)Inspector("Prefabs/view_MandrakeDetail", typeof(view_MandrakeDetail));	// the plant book's mandrake detail:
			detail.m_Story.SetActive(false);	// its story hidden, the rank's five stars
			for (int i = 0; i < 5; i++) ObjectFinder.Seek(detail.m_Rank, "star" + i);
			Inspector("Prefabs/view_CutinDetail", typeof(view_IllustDetail));	// its illustration viewer
			GameObject.Find("System/Tools/SceneScheduler").GetComponent<sschd_City>();
		});
	}

	// the scene objects a list beside Player names, a line each: "PATH" (made bare, e.g. children a window counts
	// instead of naming), "PATH : Script" (an object whose script starts with the scene) or "PATH : hidden" (inactive in the scene)
	static void BuildFromList(string file)
	{
		foreach (string line in System.Linq.Enumerable.Distinct(System.IO.File.ReadAllLines(System.IO.Path.Combine(UnityHost.ProjectRoot, "Player", file))))	// a line twice (the list merges as a union) counts once
		{
			string[] parts = line.Split(" : ");
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Make(parts[0].Trim());
			if (parts.Length > 1 && parts[1].Trim() == "hidden")
				Lookup(parts[0].Trim()).SetActive(false);
			else if (parts.Length > 1)
				Lookup(parts[0].Trim()).AddComponent(Type.GetType(parts[1].Trim() + ", Assembly-CSharp"));
		}
	}

	// a scroll bar's inspector links: its UIScrollBar and the scroll view it follows

	// a map object's prefab (Deco, Seed: a house, Seed_Factory, Tile): its land collider (the other colliders of other layers, off) and its
	// region checker, a unit per tile of a 4x4 region at the tile's place, whose conflict box ignores the building's own land.
	// The land of 1x1 is a tile's box; of 2x2, the box around its four tiles' boxes (twice as wide and high, up a tile's height), which
	// overlaps no neighbouring tile's box (larger sizes cannot be covered by one axis-aligned box without reaching their neighbours)
	static void BuildingPrefab(string path, int tiles = 1)
	{
		GameObject prefab = (GameObject)Resources.Load(path);
		if (prefab.transform.childCount > 0) return;
		BoxCollider2D land = ObjectFinder.Seek(prefab, "LandCollider").GetComponent<BoxCollider2D>();
		land.size = new Vector2(50f, 50f) * tiles;
		land.offset = new Vector2(0f, 50f * (tiles - 1));
		land.transform.localScale = new Vector3(Map.m_TileWidth / 50f, Map.m_TileHeight / 50f, 1f);
		foreach (string other in new[] { "PathCollider", "MainCollider_colorized" })
			ObjectFinder.Seek(prefab, other).GetComponent<BoxCollider2D>().enabled = false;
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 4; x++)
			{
				GameObject spr = ObjectFinder.Seek(prefab, "RegionChecker", string.Format("spr_{0}_{1}", x, y));
				spr.transform.localPosition = new Vector3((x - y) * Map.m_TileWidth, (x + y) * Map.m_TileHeight, 0f);
				GameObject conflict = ObjectFinder.Seek(spr, "obj_Conflict");
				conflict.GetComponent<BoxCollider2D>().size = new Vector2(Map.m_TileWidth, Map.m_TileHeight);
				conflict.GetComponent<collider_RegionCheckerUnit>().m_MyCollider = land;
			}
	}

	// a window prefab's script with its inspector references: a part named after each field (m_ dropped)
	static Component Inspector(string path, Type script)
	{
		GameObject prefab = (GameObject)Resources.Load(path);
		Component c = prefab.GetComponent(script);
		foreach (System.Reflection.FieldInfo f in script.GetFields())
			if (f.GetValue(c) == null && !f.IsDefined(typeof(HideInInspector), false) && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
			{
				GameObject part = ObjectFinder.Seek(prefab, f.Name.Replace("m_", ""));
				f.SetValue(c, f.FieldType == typeof(GameObject) ? part : part.GetComponent(f.FieldType));
			}
		return c;
	}

	// a scene object by its path, made bare (the scripts named like its parts are added when first asked for)
	static void Make(string path)
	{
		string done = null;
		foreach (string name in path.Split('/'))
		{
			string at = done == null ? name : done + "/" + name;
			if (Lookup(at) == null)
				new GameObject(name).transform.SetParent(done == null ? null : Lookup(done).transform);
			done = at;
		}
	}

	// a scrview_Infinite as the scene wired it: its own scroll bar, the list's scroll view
	static void ScrollBar(string path, string list)
	{
		Make(path); Make(list);
		GameObject bar = Lookup(path);
		bar.SetActive(false);
		scrview_Infinite infinite = bar.AddComponent<scrview_Infinite>();
		infinite.m_ScrollBar = bar.GetComponent<UIScrollBar>();
		infinite.m_ScrollView = Lookup(list).GetComponent<UIScrollView>();
		bar.SetActive(true);
	}

	public static void Start()
	{
		RegisterScenes();
		SceneManager.LoadScene("0_Logo");
		UnityHost.Frame(FRAME);	// 0_Logo, then the 1_Update it loads
		UnityHost.Frame(FRAME);
	}

	// frames in real time, so that the network has its time
	public static void Frames(int count)
	{
		for (int i = 0; i < count && !s_Quit && !UnityHost.QuitRequested; i++)
		{
			Stopwatch watch = Stopwatch.StartNew();
			UnityHost.Frame(FRAME);
			int rest = (int)(FRAME * 1000) - (int)watch.ElapsedMilliseconds;
			if (rest > 0) Thread.Sleep(rest);
		}
	}

	// an object by its path from a root, without making it
	public static GameObject Lookup(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject root in UnityHost.Roots())
		{
			if (root.name != names[0]) continue;
			Transform t = root.transform;
			for (int i = 1; i < names.Length && t != null; i++)
			{
				Transform next = null;
				foreach (Transform c in t) if (c.name == names[i] && (next == null || c.gameObject.activeSelf)) next = c;
				t = next;
			}
			if (t != null) return t.gameObject;
		}
		return null;
	}

	public static string Show(GameObject go, int depth = 0)
	{
		StringBuilder sb = new StringBuilder();
		if (!go.activeSelf) return "";
		sb.Append(' ', depth * 2).Append(go.name);
		foreach (Component c in UnityHost.ComponentsOf(go))
		{
			if (c is UILabel) sb.Append(" \"").Append(((UILabel)c).text).Append('"');
			else if (c is UISprite) sb.Append(" [").Append(((UISprite)c).spriteName).Append(']');
			else if (c is UIInput) sb.Append(" <").Append(((UIInput)c).value).Append('>');
		}
		sb.AppendLine();
		foreach (Transform child in go.transform) sb.Append(Show(child.gameObject, depth + 1));
		return sb.ToString();
	}

	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		GameObject target = words.Length > 1 && words[0] != "frames" ? Lookup(words[1]) : null;
		switch (words[0])
		{
			case "frames": Frames(int.Parse(words[1])); return null;
			case "quit": s_Quit = true; return null;
			case "show":
				if (words.Length == 1)
				{
					StringBuilder all = new StringBuilder();
					foreach (GameObject root in UnityHost.Roots()) all.Append(Show(root));
					return all.ToString();
				}
				return target == null ? "no object " + words[1] : Show(target);
		}
		if (target == null) return "no object " + (words.Length > 1 ? words[1] : "");
		switch (words[0])
		{
			case "click": UICamera.Click(target); break;
			case "call":
				// an argument that names a scene object is that object (a button's wiring passing a GameObject)
				string arg = words[2].Contains(" ") ? words[2].Substring(words[2].IndexOf(' ') + 1) : null;
				target.SendMessage(words[2].Split(' ')[0], arg != null && Lookup(arg) != null ? Lookup(arg) : (object)arg, SendMessageOptions.RequireReceiver); break;
			case "input": target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : ""; break;
			default: return "unknown command " + words[0];
		}
		return null;
	}

	public static void Main()
	{
		ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
		bool ended = false;
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) commands.Enqueue(l); ended = true; }) { IsBackground = true }.Start();

		Start();
		while (!s_Quit && !UnityHost.QuitRequested)
		{
			string line;
			if (commands.TryDequeue(out line))
			{
				string answer;
				try { answer = Execute(line); }
				catch (Exception e) { answer = e.ToString(); }
				if (answer != null) Console.WriteLine(answer);
			}
			else if (ended) break;
			else Frames(1);
		}
	}
}
