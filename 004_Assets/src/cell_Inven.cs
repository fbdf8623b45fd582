using UnityEngine;

// 인벤토리 칸: 분류마다 다른 모양(view_HOUSE / view_FACTORY / view_DECO / view_TILE) 중 하나만 켠다.
public class cell_Inven : MonoBehaviour
{
    // 칸 프리팹이 tag_Item 을 가진다; 처음에는 아무 모양도 켜지 않는다.
    public void Initialize()
    {
        foreach (Transform tr in transform) tr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the child named "view_" plus the category's enum name stays active, and every other
    /// child is turned off.
    /// </summary>
    public void ChangeSubview(Category arg_Category)
    {
        foreach (Transform tr in transform)
            tr.gameObject.SetActive(tr.name == "view_" + arg_Category);
        gameObject.Seek("view_" + arg_Category).SetActive(true);
    }
}
