using UnityEngine;

// a Tile placed on the map: map tiles are edited through TileSet/handler_Tile, so the base handling is all
public class bh_tile_Normal : bh_Building
{
	public bh_tile_Normal(GameObject arg_Root) : base(arg_Root) { }
}
