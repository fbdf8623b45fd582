/*
 * Fills one store entry for a house, factory, deco or tile set. Show records the type and uid,
 * resets the name position and hides the count label. It then loads the matching animation or
 * sprite, name and price from the database wrappers; deco entries also show how many are held
 * against their limit. Houses, factories and decos use the [group_object] layout with a Spine
 * animation, while tiles use [group_tile] with an atlas sprite and no price. Deco animations are
 * rescaled a frame after loading so that tall art fits the slot.
 */
using UnityEngine;
using System.Collections;

public class view_MapEditor_StoreUnit : MonoBehaviour
{
    private BuildingType    m_Type;
    private int             m_Uid;

    public void Show(BuildingType arg_Type, int arg_Uid) {
        m_Type = arg_Type;
        m_Uid = arg_Uid;
        
        // Default layout puts the name at y 50 with the count hidden; SetCount_Deco moves the name
        // up when it shows a count.
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_name").transform.localPosition = new Vector2(10f, 50f);
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_value").SetActive(false);

        switch (arg_Type) {
            case BuildingType.HOUSE:
                ChangeAni_House(arg_Uid);
                SetName_House(arg_Uid);
                SetPrice_House(arg_Uid);
                break;
            case BuildingType.FACTORY:
                ChangeAni_Factory(arg_Uid);
                SetName_Factory(arg_Uid);
                SetPrice_Factory(arg_Uid);
                break;
            case BuildingType.DECO:    
                ChangeAni_Deco(arg_Uid);
                SetName_Deco(arg_Uid);
                SetPrice_Deco(arg_Uid);
                SetCount_Deco(arg_Uid);
                break;
            case BuildingType.TILE:
                // Tile entries take a tile uid but are shown by the set it belongs to.
                int setID = dbwrapper_TileSet.GetSetID(arg_Uid);
                ChangeAni_Tile(setID);
                SetName_Tile(setID);
                break;
        }
    }

    public void Refresh() {
        // Redoes only the deco count and price, using m_Uid as stored by Show.
        SetCount_Deco(m_Uid);
        SetPrice_Deco(m_Uid);
    }

    private void SetName_House(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_name").GetComponent<UILabel>().text = dbwrapper_House.GetHouseName(arg_Uid);
    }

    private void SetName_Factory(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_name").GetComponent<UILabel>().text = DBWrapper.GetFactoryName(arg_Uid);
    }

    private void SetName_Deco(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_name").GetComponent<UILabel>().text = dbwrapper_DecoSet.GetDecoName(arg_Uid);
    }

    private void SetName_Tile(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "[group_tile]", "lbl_name").GetComponent<UILabel>().text = dbwrapper_TileSet.GetTileSetName(arg_Uid);
    }

    private void SetPrice_House(int arg_Uid) {
        // The #,##0 format adds thousands separators, so 12345 shows as 12,345.
        ObjectFinder.Seek(gameObject, "[group_object]", "[cost]", "lbl_value").GetComponent<UILabel>().text = dbwrapper_House.GetHouseSetsPrice(arg_Uid).ToString("#,##0");
    }

    private void SetPrice_Factory(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "[group_object]", "[cost]", "lbl_value").GetComponent<UILabel>().text = DBWrapper.GetFactoryPrice(arg_Uid).ToString("#,##0");
        UISprite arrow = ObjectFinder.Seek(gameObject, "[group_object]", "[cost]", "img_icon").GetComponent<UISprite>();
        // The price type is read through m_Uid, which Show has already set to the same uid; a coin
        // cost shows the coin icon, any other type the star icon.
        arrow.spriteName = DBWrapper.GetFactoryPriceType(m_Uid) == CostType.COIN ? "icon_coin" : "icon_star";
    }

    private void SetPrice_Deco(int arg_Uid) {
        // The cost type decides both which price is read and which icon is shown.
        CostType _type = dbwrapper_DecoSet.GetDecoCostType(m_Uid); 
        ObjectFinder.Seek(gameObject, "[group_object]", "[cost]", "lbl_value").GetComponent<UILabel>().text = dbwrapper_DecoSet.GetDecoPrice(_type, arg_Uid).ToString("#,##0");
        
        UISprite arrow = ObjectFinder.Seek(gameObject, "[group_object]", "[cost]", "img_icon").GetComponent<UISprite>();
        arrow.spriteName = _type == CostType.COIN ? "icon_coin" : "icon_star";
    }

    private void SetCount_Deco(int arg_Uid) {
        UILabel lbl_value = ObjectFinder.Seek(gameObject, "[group_object]", "lbl_value").GetComponent<UILabel>();
        int holdCount = InventoryManager.GetObjectAmount(ItemCategory.DECO, m_Uid);
        int limitCount = dbwrapper_DecoSet.GetDecoLimitCount(m_Uid);
        
        // A negative held amount from the inventory is shown as 0.
        if (holdCount < 0) {
            holdCount = 0;
        }

        lbl_value.text = string.Format("{0}/{1}", holdCount, limitCount);

        // A limit of -1 means no limit: the count stays hidden and the name keeps y 50. Otherwise
        // the name moves to y 74 above a label such as 3/10.
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_name").transform.localPosition = limitCount == -1 ? new Vector2(10f, 50f) : new Vector2(10f, 74f);
        ObjectFinder.Seek(gameObject, "[group_object]", "lbl_value").SetActive(limitCount != -1);
    }

    private void ChangeAni_House(int arg_Uid) {
        // Uses the art of the row marked as the maximum level, so the store shows the fully built
        // house.
        SQLiteQuery queryResult = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT, 
            "HouseConstructing", 
            string.Format("uid={0} AND ismaxlevel = 'Yes'", arg_Uid), 
            false, 
            "ismaxlevel", 
            "respath");
        
        queryResult.Step();
        
        string arg_AssetBundle = queryResult.GetString("respath") + ".unity3d";
        string arg_DataAsset = queryResult.GetString("respath") + "_SkeletonData";

        Spine.Unity.SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "[group_object]", "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
        sa.skeletonDataAsset = null;
        // The skeleton is shown at half size once the pool has set the data.
        Undisposables.m_SpinePool.SetDataAsset(
            sa, 
            arg_AssetBundle, 
            arg_DataAsset, 
            delegate { sa.transform.localScale = new Vector2(0.5f, 0.5f); });
    }

    private void ChangeAni_Factory(int arg_Uid) {        
        Spine.Unity.SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "[group_object]", "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
        sa.skeletonDataAsset = null;
        // All factories share one bundle; uid 7 loads fac_7_SkeletonData.
        Undisposables.m_SpinePool.SetDataAsset(
            sa, 
            "factories.unity3d", 
            string.Format("fac_{0}_SkeletonData", arg_Uid), 
            delegate { sa.transform.localScale = new Vector2(0.5f, 0.5f); });
    }

    private void ChangeAni_Deco(int arg_Uid) {       
        SQLiteQuery queryResult = dbwrapper_DecoSet.GetSingleRecord(arg_Uid, "name", "ani");
        
        int assetSetID          = 0;
        int assetID             = 0;
        string assetBundle      = string.Empty;
        string assetName        = string.Empty;

        queryResult.Step();

        // The ani field holds a set id and an asset id joined by an underscore: 12_3 gives the
        // bundle deco_12.unity3d and the asset 12_obj_3_SkeletonData. A value without an
        // underscore, or with non-numeric parts, makes the index or int.Parse throw.
        assetSetID = int.Parse(queryResult.GetString("ani").Split('_')[0]);
        assetID = int.Parse(queryResult.GetString("ani").Split('_')[1]);
        queryResult.Release();
        assetBundle = string.Format("deco_{0}.unity3d", assetSetID);
        assetName = string.Format("{0}_obj_{1}_SkeletonData", assetSetID, assetID);
        
        Spine.Unity.SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "[group_object]", "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
        sa.skeletonDataAsset = null;
        Undisposables.m_SpinePool.SetDataAsset(
            sa, 
            assetBundle, 
            assetName, 
            delegate { StartCoroutine(SetScale_Deco()); });
    }

    private IEnumerator SetScale_Deco() {
        // Waits one frame before reading the collider.
        yield return null;

        GameObject sa = ObjectFinder.Seek(gameObject, "[group_object]", "spine_obj");
        ObjectFinder.Seek(sa, "collider").SetActive(true);

        // Both bounds start at 0, so the measured height always spans y 0; a shape lying wholly
        // above 0 is measured from 0 to its top.
        float maxTop = 0f;
        float maxBottom = 0f;

        PolygonCollider2D collider = ObjectFinder.Seek(sa, "collider").GetComponent<PolygonCollider2D>();
        foreach (Vector2 point in collider.points) {
            if (point.y > maxTop) {
                maxTop = point.y;
            }

            if (point.y < maxBottom) {
                maxBottom = point.y;
            }
        }

        // Height of the collider outline in local units.
        float scale = maxTop - maxBottom;      
        
        // The collider child is switched on only for this measurement.
        ObjectFinder.Seek(sa, "collider").SetActive(false);

        // Art taller than 100 units is shrunk to 100, so a height of 250 gives scale 0.4; anything
        // shorter keeps scale 1.
        if (scale > 100f) {
            sa.transform.localScale = new Vector2(100f / scale, 100f / scale);
        }
        else {
            sa.transform.localScale = Vector2.one;
        }
    }

    private void ChangeAni_Tile(int arg_Uid) {
        // Here the uid is the set id from Show, looked up in the tile-set atlas.
        UISprite arrow = ObjectFinder.Seek(gameObject, "[group_tile]", "img_obj").GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSprite(
            arrow, 
            AssetResourcePool.AtlasType.TILESET, 
            arg_Uid);
    }
}
