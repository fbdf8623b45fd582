// Stand-in for iTween: a tween ends at once (the object is at its end place) and its oncomplete message is sent to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 pos = local ? target.transform.localPosition : target.transform.position;
		if (args.Contains("x")) pos.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) pos.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) pos.z = Convert.ToSingle(args["z"]);
		if (local) target.transform.localPosition = pos;
		else target.transform.position = pos;
		Complete(target, args);
	}

	// A punch ends where it began.
	public static void PunchScale(GameObject target, Hashtable args) { Complete(target, args); }

	public static void Stop(GameObject target) { }

	static void Complete(GameObject target, Hashtable args)
	{
		if (!args.Contains("oncomplete")) return;
		GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
