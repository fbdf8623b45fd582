/*
 * Switches between two tile-choosing panels, one for installing from the store and one for
 * installing from the inventory. Awake maps each InstallType to a resolver that wraps the matching
 * child object. Show takes the install type as its first parameter, makes that resolver current,
 * shows it and hides the other. Cell clicks and indicator requests go to the current resolver, so
 * Show must run before them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using OwlLibForUnity.Network;
using static QueryBuilder;
using OwlLibForUnity.Network.Packet.Headers;

public class view_TileSelector : View {
    /// <summary>
    /// Holds exactly two entries, FROM_STORE and FROM_INVENTORY, filled in Awake.
    /// </summary>
    private Dictionary<InstallType, resolver_TileSelector> m_dic_TileSelectors;
    private resolver_TileSelector m_CurrentResolver;

    public resolver_TileSelector prop_CurrentResolver { get { return m_CurrentResolver; } }

    private void Awake() {
        m_dic_TileSelectors = new Dictionary<InstallType, resolver_TileSelector>();
        m_dic_TileSelectors.Add(InstallType.FROM_STORE,
            new resolver_tileselector_Store(ObjectFinder.Seek(this.gameObject, "view_TileStore")));
        m_dic_TileSelectors.Add(InstallType.FROM_INVENTORY,
            new resolver_tileselector_Inventory(ObjectFinder.Seek(this.gameObject, "view_TileInventory")));
    }
 
    private void OnEnable() {
    }

    private void Start() {
    }

    private void Update() {

    }

    public override void Show(params object[] arg_Params) {
        this.gameObject.SetActive(true);

        // arg_Params[0] must be an InstallType; a missing first argument, or one of another type,
        // throws here.
        ShowOnlyCurrentTileSelector((InstallType)arg_Params[0]);
    }
    public override void Hide() {
        this.gameObject.SetActive(false);
    }

    #region onclick
    public void onclick_OpenInventory() {
        // Activates the inventory root view under the UI object and then initializes it on the
        // HOUSE category.
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").SetActive(true);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>().Initialize(Category.HOUSE);
    }
    public void onclick_CellSelected(int arg_Uid) {
        m_CurrentResolver.onclick_CellSelected(arg_Uid);
    }
    public void ShowIndicator(int arg_Uid) {
        m_CurrentResolver.ShowIndicator(arg_Uid);
    }
    #endregion onclick

    private void ShowOnlyCurrentTileSelector(InstallType arg_InstallType) {
        // An InstallType with no entry in the dictionary throws here, before any panel is shown or
        // hidden.
        m_CurrentResolver = m_dic_TileSelectors[arg_InstallType];

        for (int i = 0; i < m_dic_TileSelectors.Count; i++) {
            resolver_TileSelector selector = m_dic_TileSelectors.ElementAt(i).Value;
            if (selector == m_CurrentResolver) {
                selector.Show();
            } else {
                selector.Hide();
            }
        }
    }
}
