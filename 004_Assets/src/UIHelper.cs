using UnityEngine;

// Small helpers for NGUI widgets.
public static class UIHelper
{
	public static bool IsToggleChecked(GameObject arg_Toggle)
	{
		// An object without a UIToggle fails here, because GetComponent finds nothing.
		return arg_Toggle.GetComponent<UIToggle>().value;
	}
}
