using UnityEngine;

// NGUI 위젯 확장: sprite.GrayScale(bool), toggleObject.IsToggleChecked()
public static class UIExtension
{
    // 흑백(비활성) 표시: 회색으로 칠하거나 원래 색으로
    public static void GrayScale(this UISprite arg_Sprite, bool arg_Gray)
    {
        arg_Sprite.color = arg_Gray ? new Color(128f / 255f, 128f / 255f, 128f / 255f) : Color.white;
    }

    public static bool IsToggleChecked(this GameObject arg_Toggle)
    {
        return UIHelper.IsToggleChecked(arg_Toggle);
    }
}
