/*
 * Plays pooled visual effects and collect animations. Initialize caches scene parents and the
 * screen positions of the bag, coin, star and experience icons, then asks the asset bundle manager
 * for vfx.unity3d; its callback instantiates one inactive copy per VfxList row under either the
 * world parent or the UI parent. Each play call looks for an inactive child whose name equals the
 * lowercased VFXType and plays it, and when none is free LoadAndPlay adds another instance from
 * the bundle, which then stays in the pool. Collect animations instantiate a prefab and send it
 * from a start point to one of the cached icon positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class VFXManager
{
    private static List<GameObject> m_list_WorkingObj = new List<GameObject>();
    private static AssetResourcePool m_ResourcePool;

    /// <summary>
    /// World-space effects live under Viewport/Objects/VFXs and UI effects under Viewport/UIFX, and
    /// each pool is simply the child list of one of these objects.
    /// </summary>
    private static GameObject m_VFXParent;
    private static GameObject vui_VFXParent;
    private static GameObject vui_VFX;

    /// <summary>
    /// These are read once in Initialize; if the icons move later, collect animations still fly to
    /// the old positions.
    /// </summary>
    private static Vector2 BagIconPosition;
    private static Vector2 CoinIconPosition;
    private static Vector2 CashIconPosition;
    private static Vector2 ExpIconPosition;

    public static void Initialize()
    {
        m_list_WorkingObj.Clear();
        GameObject go_ViewPort = GameObject.Find("Viewport");

        m_ResourcePool = Undisposables.m_ResourcePool;
        m_VFXParent = ObjectFinder.Seek(go_ViewPort, "Objects", "VFXs");
        vui_VFXParent = ObjectFinder.Seek(go_ViewPort, "UIFX");
        vui_VFX = ObjectFinder.Seek(vui_VFXParent, "VFX");

        // The same variable is reused to hold the user-info panel, whose icon children give the
        // target positions below.
        go_ViewPort = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo");

        // S:UI positions from icons
        BagIconPosition = ObjectFinder.Seek(go_ViewPort, "[group_inven]", "img_icon").transform.position;
        CoinIconPosition = ObjectFinder.Seek(go_ViewPort, "[group_coin]", "img_icon").transform.position;
        CashIconPosition = ObjectFinder.Seek(go_ViewPort, "[group_star]", "img_icon").transform.position;
        ExpIconPosition = ObjectFinder.Seek(go_ViewPort, "[group_user_info]", "[pb_exp]").transform.position;

        // The pool is filled in the bundle callback, so until that has run, play calls find no
        // children and fall through to LoadAndPlay.
        LoadAsset();
    }

    // ****로컬 VFX 재생 (위치(지형이나 캐릭터에 따라가지 않는 VFX를 재생시킬 경우, 이 부분에서 시간지정을 활용할 수 있음))
    public static void PlayFXWorld(VFXType arg_Type, Vector2 arg_Position)
    {
        bool isplay = false;
        // An active child counts as busy, so overlapping plays of one type use separate instances,
        // and only the first free match is reused.
        for (int i = 0; i < m_VFXParent.transform.childCount; ++i)
        {
            if (m_VFXParent.transform.GetChild(i).gameObject.name.Equals(arg_Type.ToString().ToLower())
                && m_VFXParent.transform.GetChild(i).gameObject.activeSelf == false)
            {
                m_VFXParent.transform.GetChild(i).position = arg_Position;

                m_VFXParent.transform.GetChild(i).GetComponent<VFX>().Play();
                isplay = true;
                break;
            }
        }
        // The fallback parents the new instance by the database row's position column, not by
        // which Play method was called.
        if (isplay == false)
        {
            LoadAndPlay(arg_Type, arg_Position);
        }
    }

    // ****UI VFX 재생 (위치(지형이나 캐릭터에 따라가지 않는 VFX를 재생시킬 경우, 이 부분에서 시간지정을 활용할 수 있음))
    public static void PlayFXUI(VFXType arg_Type, Vector2 arg_Position, string layer = "none")
    {
        bool isplay = false;
        foreach (Transform child in vui_VFXParent.transform)
            if (child.gameObject.name.Equals(arg_Type.ToString().ToLower()) && child.gameObject.activeSelf == false)
            {
                child.position = arg_Position;

                // The default "none" puts the effect on the Char layer, the same layer LoadAsset
                // gives UI effects.
                if (layer != "none")
                {
                    ChangeLayersRecursively(child, layer);
                }
                else
                {
                    ChangeLayersRecursively(child, "Char");
                }

                child.GetComponent<VFX>().Play();
                isplay = true;
                break;
            }
        if (isplay == false)
        {
            LoadAndPlay(arg_Type, arg_Position);
        }
    }

    // ****VFX 정지
    public static void StopFX(VFXType arg_Type)
    {
        // Stops every active instance of the type under the world parent; UI copies need StopFXUI.
        foreach (Transform child in m_VFXParent.transform)
            if(child.gameObject.name.Equals(arg_Type.ToString().ToLower())
                && child.gameObject.activeSelf == true)
            {
                child.gameObject.SetActive(false);
            }
    }

    public static void StopFXUI(VFXType arg_Type)
    {
        foreach (Transform child in vui_VFXParent.transform)
        {
            if (child.gameObject.name.Equals(arg_Type.ToString().ToLower())
                && child.gameObject.activeSelf == true)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
    #region Collecting

    public static void PlayCollectResource(int arg_Uid, Vector2 arg_StartPos)
    {
        // Each call instantiates a fresh prefab, and the sprite is chosen by resource uid from the
        // RESOURCE atlas.
        GameObject go_Prefab = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ProductAnimation"));
        ProductAnimation productAnimation = ObjectFinder.Seek(go_Prefab, "Ani").GetComponent<ProductAnimation>();
        UISprite sprite = ObjectFinder.Seek(go_Prefab, "Ani", "ProductImage").GetComponent<UISprite>();

        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, false);

        // Only the resource animation passes true as the last argument, while experience, coin and
        // cash pass false.
        productAnimation.Animate(arg_StartPos, BagIconPosition, true);
    }

    public static void PlayCollectExp(Vector2 arg_StartPos)
    {
        // Uses a second prefab with no sprite set, flying to the experience bar's position.
        GameObject go_Prefab = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ProductAnimation2"));
        ProductAnimation productAnimation = ObjectFinder.Seek(go_Prefab, "Ani").GetComponent<ProductAnimation>();

        productAnimation.Animate(arg_StartPos, ExpIconPosition, false);
    }

    public static void PlayCollectCoin(Vector2 arg_StartPos)
    {
        GameObject go_Prefab = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ProductAnimation"));
        ProductAnimation productAnimation = ObjectFinder.Seek(go_Prefab, "Ani").GetComponent<ProductAnimation>();
        UISprite sprite = ObjectFinder.Seek(go_Prefab, "Ani", "ProductImage").GetComponent<UISprite>();

        // The coin uses currency sprite id 1, while PlayCollectCash uses id 2 with the star icon
        // as its target.
        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.CURRENCY, 1, false);

        productAnimation.Animate(arg_StartPos, CoinIconPosition, false);
    }

    public static void PlayCollectCash(Vector2 arg_StartPos)
    {
        GameObject go_Prefab = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ProductAnimation"));
        ProductAnimation productAnimation = ObjectFinder.Seek(go_Prefab, "Ani").GetComponent<ProductAnimation>();
        UISprite sprite = ObjectFinder.Seek(go_Prefab, "Ani", "ProductImage").GetComponent<UISprite>();

        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.CURRENCY, 2, false);

        productAnimation.Animate(arg_StartPos, CashIconPosition, false);
    }
    #endregion

    #region - Load and Play -
    // * 초기 리스트 셋팅 함수
    static void LoadAsset()
    {
        ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(
            "vfx.unity3d",
            delegate(AssetBundle arg_AssetBundle, object arg_Param)
            {
                // An empty filter selects every VfxList row, so one inactive instance is created
                // per row.
                SQLiteQuery sqlInfo = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "VfxList", string.Empty, false, "filename", "type", "position", "time");

                //책가방 안의 VFX 전부 가져오기
                while (sqlInfo.Step())
                {
                    string filename = sqlInfo.GetString("filename");
                    GameObject obj = (GameObject)arg_AssetBundle.LoadAsset(filename);

                    // A position of "local" selects the world parent and the Movable layer, and
                    // any other value selects the UI parent and the Char layer.
                    Transform ParentTransform = sqlInfo.GetString("position").Equals("local") ? m_VFXParent.transform : vui_VFXParent.transform;
                    GameObject Go = (GameObject)Object.Instantiate(obj);
                    ChangeLayersRecursively(Go.transform, sqlInfo.GetString("position").Equals("local") ? "Movable" : "Char");

                    Go.AddComponent(typeof(VFX));
                    // Parsed with the invariant culture so a time like "1.5" reads the same on
                    // devices whose locale uses a decimal comma.
                    Go.GetComponent<VFX>().m_Time = float.Parse(sqlInfo.GetString("time"), CultureInfo.InvariantCulture);
                    Go.GetComponent<VFX>().Initialize();
                    // The name comes from the type column and must equal the lowercased VFXType
                    // name for the play and stop calls to find it.
                    Go.name = sqlInfo.GetString("type");
                    Go.transform.parent = ParentTransform;
                    // An inactive instance counts as free to play.
                    Go.SetActive(false);
                }
                sqlInfo.Release();
                // Unload(false) releases the bundle but keeps the instantiated objects alive.
                arg_AssetBundle.Unload(false);
            },
            null
        );

    }

    static void LoadAndPlay(VFXType arg_Type, Vector2 arg_Position)
    {
        ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(
            "vfx.unity3d",
            delegate(AssetBundle arg_AssetBundle, object arg_Param)
            {
                // Only the first row matching the lowercased type is used.
                SQLiteQuery sqlInfo = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "VfxList", "type='" + arg_Type.ToString().ToLower() + "'", false, "filename", "type", "position", "time");
                sqlInfo.Step();

                string filename = sqlInfo.GetString("filename");
                GameObject obj = (GameObject)arg_AssetBundle.LoadAsset(filename);

                Transform ParentTransform = sqlInfo.GetString("position").Equals("local") ? m_VFXParent.transform : vui_VFXParent.transform;
                GameObject Go = (GameObject)Object.Instantiate(obj);
                ChangeLayersRecursively(Go.transform, sqlInfo.GetString("position").Equals("local") ? "Movable" : "Char");

                Go.AddComponent(typeof(VFX));
                Go.GetComponent<VFX>().m_Time = float.Parse(sqlInfo.GetString("time"), CultureInfo.InvariantCulture);
                Go.GetComponent<VFX>().Initialize();
                Go.name = sqlInfo.GetString("type");
                Go.transform.parent = ParentTransform;
                // Position is set after parenting, as a world position, so the parent's transform
                // does not offset it.
                Go.transform.position = arg_Position;
                Go.GetComponent<VFX>().Play();
                sqlInfo.Release();
                arg_AssetBundle.Unload(false);
            },
            null
        );
    }
    #endregion

     #region - Recursively Change All Children Layer -
    static void ChangeLayersRecursively(Transform arg_T, string arg_LayerName)
    {
        // Applies the layer to this object and then to every descendant, depth first.
        arg_T.gameObject.layer = LayerMask.NameToLayer(arg_LayerName);

        foreach (Transform child in arg_T)
        {
            ChangeLayersRecursively(child, arg_LayerName);
        }
    }
    #endregion
}
