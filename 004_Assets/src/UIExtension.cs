/*
 * Lets a toggle GameObject be asked IsToggleChecked() directly, forwarding to UIHelper.
 */
using UnityEngine;

// NGUI 위젯 확장: toggleObject.IsToggleChecked()
public static class UIExtension
{
    public static bool IsToggleChecked(this GameObject arg_Toggle)
    {
        return UIHelper.IsToggleChecked(arg_Toggle);
    }
}
