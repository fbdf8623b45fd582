using UnityEngine;

// a Tile waiting for the server to confirm its placement: nothing to do meanwhile
public class bh_tile_Install : bh_Building
{
	public bh_tile_Install(GameObject arg_Root) : base(arg_Root) { }
}
