/*
 * Opens the tavern dialog for the NPC with uid 1. Show reads that NPC's name, a random greeting
 * and a portrait from the Npcs table into the request window, then listens for presses. Releasing
 * a press on the Blocker object unsubscribes and closes. Hide resets the tavern animation's
 * sorting order and turns off the upgrade virtual UI.
 */
using UnityEngine;

public class rootview_Tavern : View {

	public override void Show(params object[] arg_Params)
	{
        base.Show();

        Transform parentTrans = GameObject.Find("cam_Main").transform;

        ctl_Window_Request request = ObjectFinder.Seek(this.gameObject, "Root", "ctl_Window_Request").GetComponent<ctl_Window_Request>();
        request.Initialize();

        SQLiteQuery query = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT,
            "Npcs",
            string.Format("{0} = {1}", "uid", 1),
            false,
            "*"
        );

        query.Step();

        request.SetCharacterName(query.GetString("name"));

        // Random.Range with int arguments excludes the upper bound, so this reads greeting_1,
        // greeting_2 or greeting_3.
        request.SetComment(query.GetString(string.Format("{0}_{1}", "greeting", Random.Range(1, 4))));

        string imgName = query.GetString("char_img");

        UITexture portrait = ObjectFinder.Seek(this.gameObject, "Root", "ctl_Window_Request", "portrait").GetComponent<UITexture>();
        Undisposables.m_ResourcePool.ReadIllust(imgName, portrait);

        // Released after every column, including the portrait name, has been read.
        query.Release();

        // The listener is removed only inside OnPress, after a release on Blocker.
        UICamera.onPress += OnPress;
    }


	// *****************************************************     이벤트     ***********************************************************

	public void Onclick_Dialogue()
	{
    }

	public void Onclick_TreasureHunt()
    {
        // Opens the treasure view found by its tag name under UI, then closes the tavern.
        GameObject viewPopupTreasure = ObjectFinder.Seek(GameObject.Find("UI"), ConstantManager.E_TAG_POPUP.rootview_Treasure.ToString());
        viewPopupTreasure.SetActive(true);
        viewPopupTreasure.GetComponent<rootview_Treasure>().Show();
        Hide();
    }

    private void OnPress(bool state)
    {
    }

    private void OnPress(GameObject go, bool state)
    {
        // Closes only on release (state false) over the object named Blocker, and unsubscribes
        // first so later presses are not handled.
        if (go.name.Equals("Blocker") && !state)
        {
            UICamera.onPress -= OnPress;
            Hide();
        }
    }

    public override void Hide()
    {
        base.Hide();

        // Puts the tavern building's animation renderer back to sorting order 2 once the dialog
        // closes.
        ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern", "AniClip").GetComponent<Renderer>().sortingOrder = 2;

        VirtualUI.SetUpgradeVUI (false);
	}
}
