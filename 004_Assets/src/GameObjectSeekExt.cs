using UnityEngine;

// GameObject.Seek(...) as callers write it: ObjectFinder.Seek on this object
public static class GameObjectSeekExt
{
	/// <summary>
	/// params takes the path segments one by one or as an array
	/// </summary>
	public static GameObject Seek(this GameObject arg_Root, params string[] arg_Path)
	{
		return ObjectFinder.Seek(arg_Root, arg_Path);
	}
}
