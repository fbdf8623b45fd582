using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Caches NGUI atlases, illustration textures and tk2d sprite collections loaded from asset
/// bundles, each keyed by its asset name rather than its bundle name. It also records which widgets
/// use each asset, so Flush can release textures that no active widget still shows. Initialize must
/// run before any loader or Flush, because they use the collections it creates. Initialize_Char is
/// the only place AssetBundleManager is assigned, so bundle loads also depend on it having run.
/// </summary>
public class AssetResourcePool : MonoBehaviour {

  /// <summary>
  /// Chooses, inside SetSprite and SetTk2dSprite, which bundle, atlas name and sprite-naming rule a
  /// uid maps to. SetTk2dSprite handles only TILE and TILESET; any other value leaves its names
  /// empty.
  /// </summary>
  public enum AtlasType {
    CURRENCY,
    HOUSE,
    TENT,
    DECO,
    TILE,
    TILESET,
    FACTORY,
    RESOURCE,
    ECO,
    TOWNHALL	,
    BASICFACTORY,
    MAND_FACE,
    CLASSICON,
    THEMESET,
    TREASURE_IMG,
    TREASURE_BG,
    GACHA,
    CONSUMABLE,
    BUILDING,
  }

  /// <summary>
  /// Set from the moment ReadAtlas, ReadCollection or SetCharacterSpine requests a bundle until
  /// that request's callback runs. The three readers yield each frame while it is set, so their
  /// requests run one at a time. A second request for the same asset waits and then finds it
  /// already cached, so it never reaches a duplicate Dictionary.Add.
  /// </summary>
  private bool m_Busy = false;
  /// <summary>
  /// Set only at the end of Initialize_Char. SetCharacterSpine will not proceed until it is true.
  /// </summary>
  private bool m_CharacterLoaded = false;

  /// <summary>
  /// 50 * 1024 * 1024 = 52,428,800 bytes. Flush calls AllUnload once m_LoadedSize goes above this.
  /// </summary>
  private int m_MaxLoadSize = 50 * 1024 * 1024;
  /// <summary>
  /// Running estimate, width * height * 4 bytes, of the non-temporary atlases ReadAtlas has loaded.
  /// AllUnload resets it to 0. For example, one 2048x2048 atlas adds 16,777,216, so a fourth such
  /// load (67,108,864 in total) passes the cap.
  /// </summary>
  private int m_LoadedSize = 0;

  private List<UITexture> Texturelist;
  /// <summary>
  /// Sprites that Flush must leave attached to their atlas even when inactive. SetSpriteDisposable
  /// maintains this list.
  /// </summary>
  private List<UISprite> UnDisposableSprites;

  private Dictionary<string, UIAtlas> AtlasMap;
  private Dictionary<string, Texture2D> IllustMap;
  /// <summary>
  /// For atlases loaded with temp false, holds every sprite SetSprite assigned to them. Flush
  /// prunes dead or inactive sprites from each list, and AllUnload drops atlases whose list has
  /// become empty.
  /// </summary>
  private Dictionary<string, List<UISprite>> AtlasRefListMap;
  /// <summary>
  /// For atlases loaded with temp true. When none of an atlas's sprites is active, Flush unloads
  /// its texture and removes it from AtlasMap.
  /// </summary>
  private Dictionary<string, List<UISprite>> AtlasRefListMapTemp;
  /// <summary>
  /// The UITextures that received each illustration on its load path. Flush uses this to decide
  /// whether an illustration texture can be unloaded.
  /// </summary>
  private Dictionary<string, List<UITexture>> IllustRefListMap;
  private Dictionary<string, tk2dSpriteCollectionData> Collection;

  private AssetBundleManager AssetBundleManager;
  /// <summary>
  /// Skeleton data kept after the first load, so every later renderer reuses it without another
  /// bundle request.
  /// </summary>
  private Spine.Unity.SkeletonDataAsset m_CharacterSpine;
  /// <summary>
  /// Invoked once, after the first renderer receives its skeleton, and then cleared so it never
  /// fires twice.
  /// </summary>
  private delegate_Atlas_Next m_CharacterLoadNext = null;

  public delegate void delegate_Atlas_Next();

  public delegate void delegate_Texture_Next(Texture2D arg_Texture);

  public void Initialize() {
    Texturelist = new List<UITexture>();
    UnDisposableSprites = new List<UISprite>();
    AtlasMap = new Dictionary<string, UIAtlas>();
    IllustMap = new Dictionary<string, Texture2D>();
    AtlasRefListMap = new Dictionary<string, List<UISprite>>();
    AtlasRefListMapTemp = new Dictionary<string, List<UISprite>>();
    IllustRefListMap = new Dictionary<string, List<UITexture>>();
    Collection = new Dictionary<string, tk2dSpriteCollectionData>();
  }

  /// <summary>
  /// LoadCharacterReferences starts one SetCharacterSpine coroutine per listed renderer before
  /// m_CharacterLoaded is set. Each coroutine therefore sees the flag false on its first check,
  /// yields, and resumes in a later frame after this method has finished.
  /// </summary>
  public void Initialize_Char(delegate_Atlas_Next arg_Next = null) {
    m_CharacterLoadNext = arg_Next;
    AssetBundleManager = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
    LoadCharacterReferences();
    m_CharacterLoaded = true;
  }

  public void LoadCharacter(Spine.Unity.SkeletonAnimation arg_Renderer) {
    StartCoroutine(SetCharacterSpine(arg_Renderer));
  }

  /// <summary>
  /// The first coroutine past the wait finds no cached skeleton, so it sets m_Busy and requests the
  /// bundle. The others keep waiting until the callback clears m_Busy; by then m_CharacterSpine is
  /// set, and they take the cached branch. For example, three renderers cause one bundle request
  /// and three Initialize calls, and the next callback runs only once.
  /// </summary>
  private IEnumerator SetCharacterSpine(Spine.Unity.SkeletonAnimation arg_Renderer) {
    while (m_Busy || !m_CharacterLoaded) {
      yield return null;
    }
    if (m_CharacterSpine != null) {
      arg_Renderer.skeletonDataAsset = m_CharacterSpine;
      arg_Renderer.Initialize(false);
      if (m_CharacterLoadNext != null) {
        m_CharacterLoadNext();
        m_CharacterLoadNext = null;
      }
    }
    else {
      m_Busy = true;
      AssetBundleManager.GetSingleAssetBundle("_asset_mandrake_.unity3d", delegate (UnityEngine.AssetBundle arg_AssetBundle, object arg_Param) {
        m_Busy = false;
        var spine = arg_AssetBundle.LoadAsset("1_Stand_SkeletonData") as Spine.Unity.SkeletonDataAsset;
        m_CharacterSpine = spine;
        arg_Renderer.skeletonDataAsset = spine;
        arg_Renderer.Initialize(false);
        // Unload(false) frees the bundle itself but keeps the already-loaded skeleton asset alive,
        // which is why m_CharacterSpine stays usable afterward.
        arg_AssetBundle.Unload(false);
        if (m_CharacterLoadNext != null) { m_CharacterLoadNext(); m_CharacterLoadNext = null; }
      });
    }
  }

  private void LoadCharacterReferences() {
    var spineList = GameObject.Find("ObjectsReference").GetComponent<ObjectsReference>().m_list_CharacterSpines;
    var iterator = spineList.GetEnumerator();
    while (iterator.MoveNext()) {
      LoadCharacter(iterator.Current);
    }
  }

  /// <summary>
  /// Applies sprite arg_UID from collection arg_AtlasName to arg_Target. It loads the collection
  /// from the bundle only the first time and caches it in Collection after that.
  /// </summary>
  private IEnumerator ReadCollection(tk2dSprite arg_Target, string arg_AssetbundleName, string arg_AtlasName, string arg_UID) {
    while (m_Busy) {
      yield return null;
    }
    if (Collection.ContainsKey(arg_AtlasName) == true) {
      arg_Target.SetSprite(Collection[arg_AtlasName], arg_UID);
    }
    else {
      m_Busy = true;
      AssetBundleManager.GetSingleAssetBundle(arg_AssetbundleName, delegate (UnityEngine.AssetBundle arg_AssetBundle, object arg_Param) {
        m_Busy = false;
        // The loaded asset is expected to be a GameObject that carries the collection component.
        // The null check only logs; the result is cached and applied either way.
        tk2dSpriteCollectionData collection = (arg_AssetBundle.LoadAsset(arg_AtlasName) as GameObject).GetComponent<tk2dSpriteCollectionData>();
        if (collection == null) {
          DebugHelper.Log("~~~~~~~~~~~~~~~~~ NULL ~~~~~~~~~~~~~~~");
        }
        Collection.Add(arg_AtlasName, collection);
        arg_Target.SetSprite(collection, arg_UID);
        arg_AssetBundle.Unload(false);
      });
    }
  }

  /// <summary>
  /// Waits for m_Busy, then either assigns the cached atlas or loads it. For temp atlases, the
  /// target is recorded in AtlasRefListMapTemp here, after the wait; non-temp targets were already
  /// recorded by SetSprite. MakePixelPerfect runs only after the atlas is set, so the sprite is
  /// sized from real atlas data.
  /// </summary>
  private IEnumerator ReadAtlas(UISprite arg_Target, string arg_AssetbundleName, string arg_AtlasName, bool arg_Temp, bool arg_PixelPerpect) {
    while (m_Busy) {
      yield return null;
    }

    if (arg_Temp == true) {
      if (AtlasRefListMapTemp.ContainsKey(arg_AtlasName) == false) {
        AtlasRefListMapTemp.Add(arg_AtlasName, new List<UISprite>());
        AtlasRefListMapTemp[arg_AtlasName].Add(arg_Target);
      }
      else {
        if (AtlasRefListMapTemp[arg_AtlasName].Contains(arg_Target) == false) {
          AtlasRefListMapTemp[arg_AtlasName].Add(arg_Target);
        }
      }
    }

    if (AtlasMap.ContainsKey(arg_AtlasName) == true) {
      arg_Target.atlas = AtlasMap[arg_AtlasName];
      if (arg_PixelPerpect) arg_Target.MakePixelPerfect();
    }
    else {
      m_Busy = true;
      AssetBundleManager.GetSingleAssetBundle(arg_AssetbundleName, delegate (UnityEngine.AssetBundle arg_AssetBundle, object obj) {
        m_Busy = false;
        UIAtlas atlas = (arg_AssetBundle.LoadAsset(arg_AtlasName) as GameObject).GetComponent<UIAtlas>();
        // Byte estimate assuming 4 bytes per pixel. For example, a 1024x512 texture gives
        // 2,097,152. The estimate counts toward m_LoadedSize only for non-temp atlases.
        int size = atlas.texture.width * atlas.texture.height * 4;
        if (arg_Temp == false) {
          m_LoadedSize += size;
        }
        arg_Target.atlas = atlas;
        if (arg_PixelPerpect) arg_Target.MakePixelPerfect();
        AtlasMap.Add(arg_AtlasName, atlas);
        arg_AssetBundle.Unload(false);
      });
    }
  }

  /// <summary>
  /// The bundle comes from the second underscore-separated part of the name, lower-cased. For
  /// example, "illust_Event_03" gives "_asset_illust_event_.unity3d". A name without an underscore
  /// makes the [1] index throw. This path does not wait on m_Busy. Only the load path records
  /// arg_Target in IllustRefListMap; a cache hit assigns the texture without recording it.
  /// </summary>
  public void ReadIllust(string arg_IllustName, UITexture arg_Target) {

    string illustype = arg_IllustName.Split('_')[1];
    string assetbundlename = string.Format("_asset_illust_{0}_.unity3d", illustype.ToLower());
    if (IllustMap.ContainsKey(arg_IllustName) == true) {
      arg_Target.mainTexture = IllustMap[arg_IllustName];
    }
    else {
      AssetBundleManager.GetSingleAssetBundle(assetbundlename, delegate (UnityEngine.AssetBundle arg_AssetBundle, object obj) {
        if (IllustRefListMap.ContainsKey(arg_IllustName) == false) {
          IllustRefListMap.Add(arg_IllustName, new List<UITexture>());
          IllustRefListMap[arg_IllustName].Add(arg_Target);
        }
        else {
          if (IllustRefListMap[arg_IllustName].Contains(arg_Target) == false) {
            IllustRefListMap[arg_IllustName].Add(arg_Target);
          }
        }

        Texture2D texture = arg_AssetBundle.LoadAsset(arg_IllustName) as Texture2D;
        int size = texture.width * texture.height * 4;
        arg_Target.mainTexture = texture;

        // Checked again because two calls for the same uncached name can both reach the load path.
        // The second callback then replaces neither the cache entry nor the first texture.
        if (IllustMap.ContainsKey(arg_IllustName) == false) {
          IllustMap.Add(arg_IllustName, texture);
        }
        arg_AssetBundle.Unload(false);
      });
    }
    // Applied right away, on both the cached and the load paths, so the widget has its size before
    // the texture arrives.
    arg_Target.width = 930;
    arg_Target.height = 720;
  }

  /// <summary>
  /// The "ani" column holds "A_B". A picks collection TileSet_A and B is the sprite name. For
  /// example, "3_12" reads sprite "12" from TileSet_3 in tilesets_tk2d.unity3d. For other types,
  /// empty strings go to ReadCollection.
  /// </summary>
  public void SetTk2dSprite(tk2dSprite arg_Target, AtlasType arg_Type, int arg_Uid) {
    var atlasname = string.Empty;
    var assetName = string.Empty;
    var image = string.Empty;
    switch (arg_Type) {
      case AtlasType.TILE:
        var query1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_Uid), false, new string[] { "ani" });
        query1.Step();
        atlasname = "tilesets_tk2d.unity3d";
        var colname2 = query1.GetString("ani").Split('_')[0];
        image = query1.GetString("ani").Split('_')[1];
        assetName = string.Format("TileSet_{0}", colname2);
        query1.Release();
        break;

      case AtlasType.TILESET:
        var query2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_Uid), false, new string[] { "ani" });
        query2.Step();
        atlasname = "tilesets_tk2d.unity3d";
        var colname1 = query2.GetString("ani").Split('_')[0];
        image = query2.GetString("ani").Split('_')[1];
        assetName = string.Format("TileSet_{0}", colname1);
        query2.Release();
        break;
    }

    StartCoroutine(ReadCollection(arg_Target, atlasname, assetName,image));
  }

  /// <summary>
  /// Clearing the atlas first means the widget shows nothing until ReadAtlas assigns the new atlas.
  /// The temp flag decides how the atlas is released later: temp atlases are unloaded by Flush's
  /// third pass, while non-temp ones are counted in m_LoadedSize and are removed only by AllUnload.
  /// </summary>
  public void SetSprite(UISprite arg_Target, AtlasType arg_Type, int arg_Uid, bool arg_PixelPerpect = false) { //UIAtlas Control
    arg_Target.atlas = null;

    string arrasetbundlename = null;
    string assetName = null;
    bool temp = false;
    switch (arg_Type) {
      case AtlasType.CURRENCY:
        arrasetbundlename = "_asset_resourcesicon.unity3d";
        assetName = "_asset_resourcesicon";
        // Only uids 1 and 2 are mapped. Any other uid keeps whatever spriteName the widget already
        // had.
        if (arg_Uid == 1) {
          arg_Target.spriteName = "coin";
        }
        else if (arg_Uid == 2) {
          arg_Target.spriteName = "star";
        }
        break;

      case AtlasType.RESOURCE:
        arrasetbundlename = "_asset_resourcesicon.unity3d";
        assetName = "_asset_resourcesicon";
        arg_Target.spriteName = "resourcesicon_" + arg_Uid;
        break;

      case AtlasType.CONSUMABLE:
        var Consumablequery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
        string.Format("uid={0}", arg_Uid), false, new string[] { "*" });
        Consumablequery.Step();
        var SpriteString = Consumablequery.GetString("image").Split('_');
        var ImageSprite = SpriteString[1];
        arg_Target.spriteName = ImageSprite;
        Consumablequery.Release();
        arrasetbundlename = "_asset_resourcesicon.unity3d";
        assetName = "_asset_resourcesicon";
        break;

      case AtlasType.HOUSE:
        temp = true;
        var query1 = dbwrapper_House.GetQR_HouseInfo(arg_Uid, new string[] { "*" });
        query1.Step();
        var mandrakeid = query1.GetInteger("mandrakeid");
        // Integer division rounds down to a pack of 100. For example, mandrakeid 1234 gives
        // packnumber 1200, bundle "_asset_ui_house_1200.unity3d" and sprite "house_1234".
        var packnumber = (mandrakeid / 100) * 100;
        arrasetbundlename = string.Format("_asset_ui_house_{0}.unity3d", packnumber);
        query1.Release();
        assetName = string.Format("_asset_ui_house_{0}", packnumber);
        arg_Target.spriteName = string.Format("house_{0}", mandrakeid);
        break;

      case AtlasType.TENT:
        temp = true;
        arrasetbundlename = "_asset_ui_tent.unity3d";
        assetName = "_asset_ui_tent";
        arg_Target.spriteName = string.Format("tent_{0}", arg_Uid);
        break;

      case AtlasType.FACTORY:
        arrasetbundlename = "ui_factory.unity3d";
        assetName = "ui_factory";
        arg_Target.spriteName = arg_Uid.ToString();
        break;

      case AtlasType.DECO:
        temp = true;
        var query3 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos",
          string.Format("uid={0}", arg_Uid), false, new string[] { "ani" });
        query3.Step();
        var str = query3.GetString("ani").Split('_')[0];
        var no = query3.GetString("ani").Split('_')[1];
        // Numbers above 100 move the atlas to 1000 plus the hundreds. For example, ani "5_230"
        // gives str "1002", bundle "ui_deco_1002.unity3d" and sprite "1002_obj_230", while "5_42"
        // gives "ui_deco_5" and "5_obj_42". A non-numeric second part makes int.Parse throw.
        if (int.Parse(no) > 100)
          str = (1000 + int.Parse(no) / 100).ToString();
        arrasetbundlename = string.Format("ui_deco_{0}.unity3d", str);
        arg_Target.spriteName = string.Format("{0}_obj_{1}", str, no);
        assetName = string.Format("ui_deco_{0}", str);

        query3.Release();
        break;

      // Uses the NGUI bundle tilesets.unity3d, separate from the tk2d bundle that SetTk2dSprite
      // reads for the same table.
      case AtlasType.TILE:
        temp = true;
        var query4 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles",
          string.Format("uid={0}", arg_Uid), false, new string[] { "ani" });
        query4.Step();
        arrasetbundlename = "tilesets.unity3d";
        var colname2 = query4.GetString("ani").Split('_')[0];
        var name2 = query4.GetString("ani").Split('_')[1];
        arg_Target.spriteName = string.Format("{0}", name2);
        assetName = string.Format("TileSet_{0}", colname2);
        query4.Release();
        break;

      case AtlasType.TILESET:
        temp = true;
        var query5 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets",
          string.Format("uid={0}", arg_Uid), false, new string[] { "ani" });
        query5.Step();
        arrasetbundlename = "tilesets.unity3d";
        var colname1 = query5.GetString("ani").Split('_')[0];
        var name1 = query5.GetString("ani").Split('_')[1];
        arg_Target.spriteName = string.Format("{0}", name1);
        assetName = string.Format("TileSet_{0}", colname1);
        query5.Release();
        break;

      case AtlasType.ECO:
        temp = true;
        arrasetbundlename = "_asset_ecoicon.unity3d";
        assetName = "_asset_ecoicon";
        arg_Target.spriteName = DBWrapper.GetEcopointSprite(arg_Uid);
        break;

      case AtlasType.GACHA:
        temp = true;
        arrasetbundlename = "_asset_gacha.unity3d";
        assetName = "_asset_gacha";
        // The uid is appended after a literal 0. For example, uid 3 gives "gacha_03" and uid 12
        // gives "gacha_012".
        arg_Target.spriteName = string.Format("gacha_0{0}", arg_Uid);
        break;

      case AtlasType.TOWNHALL:
        temp = true;
        arrasetbundlename = "ui_townhall.unity3d";
        assetName = "ui_townhall";
        arg_Target.spriteName = "level_" + arg_Uid;
        break;

      case AtlasType.BASICFACTORY:
        temp = true;
        arrasetbundlename = "ui_basicfactory.unity3d";
        assetName = "ui_basicfactory";
        arg_Target.spriteName = "BasicFactory_" + arg_Uid;
        break;

      case AtlasType.MAND_FACE:
        var query6 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes",
            string.Format("uid={0}", arg_Uid), false, new string[] { "image" });
        query6.Step();
        arrasetbundlename = "_asset_mandrakeicon.unity3d";
        assetName = "_asset_mandrakeicon";
        var image = query6.GetString("image");

        arg_Target.spriteName = image;
        query6.Release();
        break;

      case AtlasType.CLASSICON:
        temp = true;
        arrasetbundlename = "_asset_classicon.unity3d";
        assetName = "_asset_classicon";
        arg_Target.spriteName = string.Format("icon_class_{0}", arg_Uid);
        break;

      case AtlasType.THEMESET:
        temp = true;
        arrasetbundlename = "ui_themeset.unity3d";
        assetName = "ui_themeset";
        arg_Target.spriteName = arg_Uid.ToString();
        break;

      case AtlasType.TREASURE_IMG:
        temp = true;
        arrasetbundlename = "_asset_tamhumarea.unity3d";
        assetName = "_asset_tamhumarea";
        var query7 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures",
                                          string.Format("uid = {0}", arg_Uid), false, new string[] { "img" });
        query7.Step();

        arg_Target.spriteName = query7.GetString("img");
        query7.Release();
        break;

      case AtlasType.TREASURE_BG:
        temp = true;
        // Each treasure background has its own bundle and atlas named after the uid, while the
        // sprite name comes from the bgimg column.
        arrasetbundlename = string.Format("_asset_treasure_bg_{0}.unity3d", arg_Uid);
        assetName = string.Format("_asset_treasure_bg_{0}", arg_Uid);
        var query8 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures",
                                                                        string.Format("uid = {0}", arg_Uid), false, new string[] { "*" });
        query8.Step();
        var bgImage = query8.GetString("bgimg");
        arg_Target.spriteName = bgImage;
        query8.Release();

        break;

      case AtlasType.BUILDING:
        temp = true;
        arrasetbundlename = string.Format("_asset_buildings.unity3d", arg_Uid);
        assetName = string.Format("_asset_buildings", arg_Uid);
        // Only uids 1 and 2 set a sprite name; other uids keep the previous one.
        switch (arg_Uid) {
          case 1:
            arg_Target.spriteName = "Tavern";
            break;
          case 2:
            arg_Target.spriteName = "WanderingMerchant";
            break;
        }
        break;

      default:
        break;
    }
    // Non-temp targets are recorded now, at call time, so a sprite is tracked even before its
    // atlas finishes loading. Contains keeps repeated calls for the same widget from adding
    // duplicates.
    if (temp == false) {
      if (AtlasRefListMap.ContainsKey(assetName) == false) {
        AtlasRefListMap.Add(assetName, new List<UISprite>());
        AtlasRefListMap[assetName].Add(arg_Target);
      }
      else {
        if (AtlasRefListMap[assetName].Contains(arg_Target) == false) {
          AtlasRefListMap[assetName].Add(arg_Target);
        }
      }
    }
    StartCoroutine(ReadAtlas(arg_Target, arrasetbundlename, assetName, temp, arg_PixelPerpect));
  }

  /// <summary>
  /// Maps storage types onto AtlasType. None, Consumable, Ecopoint and MyDecorationSet do nothing,
  /// so the widget keeps its current atlas; the clearing step in the core overload is never
  /// reached. FACTORY is called without arg_PixelPerpect, so it always uses the default false.
  /// </summary>
  public void SetSprite(UISprite arg_Target, VELROVIK.StorageTypes arg_Type, int arg_Uid, bool arg_PixelPerpect = false) {
    switch (arg_Type) {
      case VELROVIK.StorageTypes.None:
        break;
      case VELROVIK.StorageTypes.Currency:
        SetSprite(arg_Target, AtlasType.CURRENCY, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.StorageTypes.Resource:
        SetSprite(arg_Target, AtlasType.RESOURCE, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.StorageTypes.Consumable:
        break;
      case VELROVIK.StorageTypes.HousingObject:
      case VELROVIK.StorageTypes.StoreDecoHouse:
        SetSprite(arg_Target, AtlasType.HOUSE, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.StorageTypes.FactoryObject:
      case VELROVIK.StorageTypes.StoreDecoFactory:
        SetSprite(arg_Target, AtlasType.FACTORY, arg_Uid);
        break;
      case VELROVIK.StorageTypes.FieldObject:
      case VELROVIK.StorageTypes.StoreDecoField:
        SetSprite(arg_Target, AtlasType.DECO, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.StorageTypes.FieldTile:
      case VELROVIK.StorageTypes.StoreDecoFieldTile:
        SetSprite(arg_Target, AtlasType.TILE, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.StorageTypes.Ecopoint:
        break;
      case VELROVIK.StorageTypes.MyDecorationSet:
        break;
      case VELROVIK.StorageTypes.Item:
        SetSprite(arg_Target, AtlasType.CONSUMABLE, arg_Uid, arg_PixelPerpect);
        break;
      default:
        break;
    }
  }
  /// <summary>
  /// Most reward types route through the StorageTypes overload. Consumable, Ecopoint and
  /// StoreDecoWall therefore end in its no-op cases, Mandrake does nothing, and Item goes straight
  /// to CONSUMABLE.
  /// </summary>
  public void SetSprite(UISprite arg_Target, VELROVIK.RewardTypes arg_Type, int arg_Uid, bool arg_PixelPerpect = false) {
    switch (arg_Type) {
      case VELROVIK.RewardTypes.None:
        SetSprite(arg_Target, VELROVIK.StorageTypes.None, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Currency:
        SetSprite(arg_Target, VELROVIK.StorageTypes.Currency, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Resource:
        SetSprite(arg_Target, VELROVIK.StorageTypes.Resource, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Consumable:
        SetSprite(arg_Target, VELROVIK.StorageTypes.Consumable, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.StoreDecoHouse:
        SetSprite(arg_Target, VELROVIK.StorageTypes.HousingObject, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.StoreDecoFactory:
        SetSprite(arg_Target, VELROVIK.StorageTypes.FactoryObject, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.StoreDecoField:
        SetSprite(arg_Target, VELROVIK.StorageTypes.FieldObject, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.StoreDecoFieldTile:
        SetSprite(arg_Target, VELROVIK.StorageTypes.FieldTile, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Ecopoint:
        SetSprite(arg_Target, VELROVIK.StorageTypes.Ecopoint, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Mandrake:
        break;
      case VELROVIK.RewardTypes.StoreDecoWall:
        SetSprite(arg_Target, VELROVIK.StorageTypes.MyDecorationSet, arg_Uid, arg_PixelPerpect);
        break;
      case VELROVIK.RewardTypes.Item:
        SetSprite(arg_Target, AtlasType.CONSUMABLE, arg_Uid, arg_PixelPerpect);
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Passing false pins the sprite so Flush keeps it attached; passing true unpins it. The list is
  /// created here if needed, so this works even before Initialize.
  /// </summary>
  public void SetSpriteDisposable(UISprite arg_Sprite, bool arg_Disposable) {
    if (this.UnDisposableSprites == null) {
      this.UnDisposableSprites = new List<UISprite>();
    }
    if (arg_Disposable == false) {
      if (UnDisposableSprites.Contains(arg_Sprite) == false) {
        UnDisposableSprites.Add(arg_Sprite);
      }
    }
    else {
      if (UnDisposableSprites.Contains(arg_Sprite) == true) {
        UnDisposableSprites.Remove(arg_Sprite);
      }
    }
  }

  /// <summary>
  /// Runs three passes and then a size check. Pass one detaches inactive or destroyed sprites from
  /// non-temp atlases but keeps those atlases cached. Pass two unloads illustrations with no active
  /// user. Pass three unloads temp atlases with no active user. Last, AllUnload runs if the byte
  /// estimate is over the cap.
  /// </summary>
  public void Flush() {
    var atlasiterator = AtlasRefListMap.GetEnumerator();
    while (atlasiterator.MoveNext()) {
      // Removals are collected first and applied after the inner loop, because removing from a
      // List while enumerating it throws InvalidOperationException.
      var removelist = new List<UISprite>();
      var referenceiterator = atlasiterator.Current.Value.GetEnumerator();
      while (referenceiterator.MoveNext()) {
        if (UnDisposableSprites.Contains(referenceiterator.Current) == false) {
          // Unity's overloaded == reports destroyed objects as null. The short-circuit therefore
          // keeps gameObject from being read on a destroyed sprite.
          if (referenceiterator.Current == null || referenceiterator.Current.gameObject.activeInHierarchy == false) {
            removelist.Add(referenceiterator.Current);
          }
        }
      }
      var removeiterator = removelist.GetEnumerator();
      while (removeiterator.MoveNext()) {
        atlasiterator.Current.Value.Remove(removeiterator.Current);

        if (removeiterator.Current != null) {
          removeiterator.Current.atlas = null;
          removeiterator.Current.spriteName = null;
        }
      }
    }

    var removelist2 = new List<string>();
    var illustiterator = IllustRefListMap.GetEnumerator();
    while (illustiterator.MoveNext()) {
      var arg_Using = false;
      // Empty lists are skipped, so an entry already cleared by an earlier Flush keeps its key but
      // is never considered again.
      if (illustiterator.Current.Value.Count == 0)
        continue;
      var referenceiterator = illustiterator.Current.Value.GetEnumerator();
      while (referenceiterator.MoveNext()) {
        // One active user is enough to keep the texture, so the scan stops at the first one.
        if (referenceiterator.Current != null && referenceiterator.Current.gameObject.activeInHierarchy == true) {
          arg_Using = true;
          break;
        }
      }
      if (arg_Using == false) {
        removelist2.Add(illustiterator.Current.Key);
        // Clearing the list rather than removing the key avoids modifying the dictionary while it
        // is being enumerated.
        illustiterator.Current.Value.Clear();
      }
    }
    var removeiterator2 = removelist2.GetEnumerator();
    while (removeiterator2.MoveNext()) {
      if (IllustMap.ContainsKey(removeiterator2.Current) == true) {
        Texture2D illustdata = IllustMap[removeiterator2.Current];
        Resources.UnloadAsset(illustdata);
        IllustMap.Remove(removeiterator2.Current);
      }
    }

    var removelist3 = new List<string>();
    var atlasiteratortemp = AtlasRefListMapTemp.GetEnumerator();
    while (atlasiteratortemp.MoveNext()) {
      bool arg_Using = false;
      if (atlasiteratortemp.Current.Value.Count == 0)
        continue;
      var referenceiterator = atlasiteratortemp.Current.Value.GetEnumerator();
      while (referenceiterator.MoveNext()) {
        if (referenceiterator.Current != null && referenceiterator.Current.gameObject.activeInHierarchy == true) {
          arg_Using = true;
          break;
        }
      }
      if (arg_Using == false) {
        removelist3.Add(atlasiteratortemp.Current.Key);
        atlasiteratortemp.Current.Value.Clear();
      }
    }
    var removeiterator3 = removelist3.GetEnumerator();
    while (removeiterator3.MoveNext()) {
      if (AtlasMap.ContainsKey(removeiterator3.Current) == true) {
        UIAtlas atlas = AtlasMap[removeiterator3.Current];
        // Only the atlas texture is unloaded; the atlas object is just dropped from AtlasMap, so
        // the next ReadAtlas for it reloads from the bundle.
        Resources.UnloadAsset(atlas.texture);
        AtlasMap.Remove(removeiterator3.Current);
      }
    }

    if (m_LoadedSize > m_MaxLoadSize) {
      AllUnload();
    }
  }

  /// <summary>
  /// Drops from AtlasMap every non-temp atlas whose reference list Flush emptied, then asks Unity
  /// to unload unused assets. The indexer assignment creates the key if it is absent, so the Remove
  /// that follows always finds it. The emptied lists stay in AtlasRefListMap.
  /// </summary>
  public void AllUnload() {
    var atlasiterator = AtlasRefListMap.GetEnumerator();
    while (atlasiterator.MoveNext()) {
      if (atlasiterator.Current.Value.Count == 0) {
        atlasiterator.Current.Value.Clear();
        this.AtlasMap[atlasiterator.Current.Key] = null;
        GameObject.Destroy(this.AtlasMap[atlasiterator.Current.Key]);
        this.AtlasMap.Remove(atlasiterator.Current.Key);
      }
    }

    // Resets to zero even though atlases that still have users remain loaded, so the estimate
    // restarts from the next load.
    m_LoadedSize = 0;
    Resources.UnloadUnusedAssets();
  }

  /// <summary>
  /// Unloads the textures of every cached tk2d collection and empties the cache, so the next
  /// ReadCollection reloads from the bundle.
  /// </summary>
  public void UnloadTk2d() {
    var tkiterator = Collection.GetEnumerator();
    while (tkiterator.MoveNext()) {
      tkiterator.Current.Value.UnloadTextures();
    }
    Collection.Clear();
  }

  /// <summary>
  /// Loads one bundle per callback and recurses until the map is empty, then calls arg_Next. For
  /// example, {"a.unity3d":["x","y"],"b.unity3d":["z"]} loads x and y, removes "a.unity3d", then
  /// loads z. It consumes the caller's dictionary, skips m_Busy and m_LoadedSize, and throws on an
  /// atlas name already in AtlasMap.
  /// </summary>
  private void LoadAtlas(Dictionary<string, List<string>> arg_NameMap, delegate_Atlas_Next arg_Next) {
    if (arg_NameMap.Count > 0) {
      // The keys are copied so the first one in enumeration order can be taken by index.
      var _nameKeys = new List<string>(arg_NameMap.Keys);
      string AssetBundleName = _nameKeys[0];
      List<string> AtlasNames = arg_NameMap[AssetBundleName];
      AssetBundleManager.GetSingleAssetBundle(AssetBundleName, delegate (UnityEngine.AssetBundle arg_AssetBundle, object arg_Param) {
        DebugHelper.Log(" == LoadAssetBundle " + AssetBundleName + " == ");
        var iterator = AtlasNames.GetEnumerator();
        while (iterator.MoveNext()) {
          UIAtlas atlas = (arg_AssetBundle.LoadAsset(iterator.Current) as GameObject).GetComponent<UIAtlas>();
          AtlasMap.Add(iterator.Current, atlas);
        }

        arg_AssetBundle.Unload(false);
        arg_NameMap.Remove(AssetBundleName);
        LoadAtlas(arg_NameMap, arg_Next);
      });
    }
    else {
      arg_Next();
    }
  }
}
