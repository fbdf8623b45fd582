using UnityEngine;

// a Deco waiting for the server to confirm its placement: nothing to do meanwhile
public class bh_deco_Install : bh_Building
{
	/// <summary>
	/// Only the root is kept; every handler is bh_Building's.
	/// </summary>
	public bh_deco_Install(GameObject arg_Root) : base(arg_Root) { }
}
