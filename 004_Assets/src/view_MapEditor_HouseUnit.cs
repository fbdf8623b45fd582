/*
 * Shows one placed house in the map editor list. SetUid loads the house's inventory record. It
 * then fills the label, mandrake rank stars, Spine animation, mandrake face and eco alert from the
 * local database. The record, name and rank are reloaded only when the uid changes, but the
 * animation and eco alert are redone on every SetUid call. Pressing, releasing and clicking pass
 * the house uid to the shared view_Contents for the tooltip and item generation.
 */
using UnityEngine;

public class view_MapEditor_HouseUnit : view_MapEditor_Unit {

	/// <summary>
	/// Inventory record matched by HouseId in SetUid; it supplies Level and IsBuilded to SetName
	/// and ChangeAni.
	/// </summary>
	private HouseInfo info;

    public override void SetUid(int arg_Uid) {
        // The base call runs Initialize when needed, so m_Contents and m_ResourcePool are set
        // before the tooltip and sprite calls.
        base.SetUid(arg_Uid);

        // Only a changed uid re-reads info, the name and the rank; info must be set before
        // ChangeAni, which reads its Level and IsBuilded.
        if (m_Uid != arg_Uid) {
            m_Uid = arg_Uid;
            info = InventoryManager.m_list_HouseInfo.Find(delegate(HouseInfo x){
                return x.HouseId == m_Uid;
            });

            SetName();
            Rank();
        }

        ChangeAni();

        CheckEco();
    }

    protected override void ShowTooltip() {
        m_Contents.ShowTooltip(BuildingType.HOUSE, m_Uid);
    }

    protected override void HideTooltip() {
        m_Contents.HideTooltip();
    }

    protected override void Click() {
        m_Contents.GenerateItem(BuildingType.HOUSE, m_Uid);
    }

    private void SetName() {
        GameObject group = ObjectFinder.Seek(gameObject, "[name]");
        UILabel name = ObjectFinder.Seek(group, "lbl_name").GetComponent<UILabel>();
        name.text = string.Format("Lv.{0} {1}", info.Level, dbwrapper_House.GetHouseName(m_Uid));
    }

    private void ChangeAni() {
        // Picks the art of the highest construction level not above the house level: with rows at
        // levels 1, 3 and 6 and a house at level 5, the subquery yields 3.
        SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_Uid, info.Level), false, "respath");
        queryResult.Step();
        // An unbuilt house shows the tent_0 art instead; the chosen name gives both the bundle
        // file and the skeleton asset name.
        string fileName = info.IsBuilded ? queryResult.GetString("respath") : "tent_0";
        string arg_AssetBundle = fileName + ".unity3d";
        string arg_DataAsset = fileName + "_SkeletonData";

		Spine.Unity.SkeletonAnimation curSp =  ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
		// Clears the old skeleton before the pool assigns the new one.
		curSp.skeletonDataAsset = null;
        Undisposables.m_SpinePool.SetDataAsset(curSp, arg_AssetBundle, arg_DataAsset, delegate {});

        GameObject nickNameGroup = ObjectFinder.Seek(gameObject, "[mand]");
        UISprite nickName = ObjectFinder.Seek(nickNameGroup, "img_icon").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(nickName, AssetResourcePool.AtlasType.MAND_FACE, dbwrapper_House.GetMandrakeId(m_Uid));
    }

    private void CheckEco() {
        bool valid = true;
        SQLiteQuery ecoQR = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_Uid), false, "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
        ecoQR.Step();

        // Checks the four eco requirement slots; a slot counts only if its type is non-zero and
        // that type has an enabled row in the Eco table.
        for (int index = 0; index < 4; index++) {
            int type = ecoQR.GetInteger(string.Format("eco_{0}_type", index + 1));
            int ecoPoint = ecoQR.GetInteger(string.Format("eco_{0}_point", index + 1));
            bool isActive = false;

            SQLiteQuery ecoTypeQR = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", type), false, "name");
            if (ecoTypeQR.Step()) {
                isActive = true;
                ecoTypeQR.Release();
            }

            if (type != 0 && isActive) {
                // One unmet slot is enough to flag the house: needing 50 points of a type while
                // holding 40 sets valid to false, and later slots can't set it back.
                bool valid2 = EcoPointManager.GetEcoPointByUid(type).m_Amount >= ecoPoint;
                if (!(valid2)) {
                    valid = valid2;
                }
            }
        }

        ecoQR.Release();

        GameObject group = ObjectFinder.Seek(gameObject, "[eco_alert]");
        // The alert group is shown only when some requirement is unmet.
        group.SetActive(!(valid));
    }

    private void Rank() {
        GameObject group = ObjectFinder.Seek(gameObject, "[rank]");
        GameObject nickNameGroup = ObjectFinder.Seek(gameObject, "[mand]");
        group.SetActive(true);

        SQLiteQuery rankQR = dbwrapper_House.GetQR_HouseInfo(m_Uid, "mandrake_grade", "mandrake_class");
        rankQR.Step();

        int m_Class = rankQR.GetInteger("mandrake_class");
        int m_Grade = rankQR.GetInteger("mandrake_grade");
        rankQR.Release();

        UISprite nickImage = ObjectFinder.Seek(nickNameGroup, "rank").GetComponent<UISprite>();
        // Class 1 uses the icon_mandrake_n badge; every other class uses icon_mandrake_r.
        nickImage.spriteName = m_Class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

        // Centres the visible stars around zero, 14 units apart: grade 2 gives offset -7 and stars
        // at -7 and 7, grade 3 gives -14, 0 and 14, grade 1 a single star at 0.
        int offset = -14 + (7 * (3 - m_Grade));
		

        // The first three children of [rank] are the star slots; slots at or above the grade are
        // hidden, and class 2 picks a different star sprite.
        for (int index = 0; index < 3; index ++) {
            group.transform.GetChild(index).gameObject.SetActive(index < m_Grade);
            group.transform.GetChild(index).localPosition = new Vector2(offset + 14 * index, 0f);
            group.transform.GetChild(index).GetComponent<UISprite>().spriteName = m_Class == 2 ? "icon_rank_star" : "icon_rank_star02";
        }
    }
}
