/*
 * Subclass of slottag_General that adds nothing, so it only carries Value.
 */
using UnityEngine;

public class slottag_TileSelector : slottag_General
{
}
