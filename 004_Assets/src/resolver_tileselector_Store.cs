/*
 * Any cell click places that tile as a store install, with no inventory check.
 */
using UnityEngine;

// tiles bought from the store
public class resolver_tileselector_Store : resolver_TileSelector
{
	public resolver_tileselector_Store(GameObject arg_Root) : base(arg_Root) { }

	public override void onclick_CellSelected(int arg_Uid)
	{
		Install(arg_Uid, InstallType.FROM_STORE);
	}
}
