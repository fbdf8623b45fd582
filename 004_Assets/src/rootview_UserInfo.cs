/*
 * Runs the top HUD. It shows the local player's profile, bag fill, star and coin counts, and a
 * friend panel with that friend's animated character. init must run first, because it caches every
 * widget and scene reference that the other methods use, and it then calls Refresh. Each
 * SettingFriendInfo overload turns a friend-list entry into a CharacterIdentity, dresses the
 * friend character through SetAvatar, and fills the view_Friend labels and class icon from the
 * local TownHall table. ViewFriend swaps between the player HUD and the friend panel, and
 * OpenWindow sends profile, star and coin taps to the user window or the cash shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rootview_UserInfo : MonoBehaviour
{
    /// <summary>
    /// Written by every SettingFriendInfo overload in the same statement that sets the friend
    /// panel's town label, so it keeps the last friend shown.
    /// </summary>
    [HideInInspector]
    public string m_FriendTownName = string.Empty;

    private view_UserProfile m_UserProfile;
    private UILabel m_BagSlot;
    private UILabel m_Cash;
    private UILabel m_Coin;
    private Spine.Unity.SkeletonAnimation m_FriendAvatar;
    private GameObject m_Cashshop;
    private GameObject m_UserWindow;
    private GameObject m_Inven;
    private GameObject m_SuddenEvent;
    /// <summary>
    /// Read only for its m_FriendInvite flag, which decides what InActiveWithOutCashShop hides.
    /// </summary>
    private MakeCity_Friend m_Freind;


    /// <summary>
    /// Every reference is found by walking named paths under "Undisposables", "Objects", "UI" and
    /// this object. All fields stay null until this runs, so Refresh is called last, after the
    /// labels it writes to are cached.
    /// </summary>
    public void init()
    {
        m_Freind = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
        m_FriendAvatar = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "FriendCharacter", "aniclip_Front").GetComponent<Spine.Unity.SkeletonAnimation>();

        m_UserProfile = ObjectFinder.Seek(this.gameObject, "[group_user_info]").GetComponent<view_UserProfile>();
        m_Inven = ObjectFinder.Seek(this.gameObject, "[group_inven]");
        m_SuddenEvent = ObjectFinder.Seek(this.gameObject, "[group_SuddenEvent]");
        m_BagSlot = ObjectFinder.Seek(m_Inven, "lbl_value").GetComponent<UILabel>();
        m_Cash = ObjectFinder.Seek(this.gameObject, "[group_star]", "lbl_value").GetComponent<UILabel>();
        m_Coin = ObjectFinder.Seek(this.gameObject, "[group_coin]", "lbl_value").GetComponent<UILabel>();

        m_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop");
        m_UserWindow = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserWindow");

        Refresh();
    }

    /// <summary>
    /// Dresses the friend character cached in init. m_FriendAvatar sits on the aniclip_Front child,
    /// so its parent holds the UserCharacter, Seeker and BehaviorTree that are set up here. The
    /// parent is activated first so that the character is visible. The Mandrake part is disabled
    /// after the skin data is applied. Enabling Seeker and BehaviorTree at the end switches the
    /// character's path and behaviour components on.
    /// </summary>
    private void SetAvatar(CharacterIdentity avatarData)
    {
        Transform Home_Frontanim = m_FriendAvatar.transform.parent;

        if (!Home_Frontanim.gameObject.activeSelf)
            Home_Frontanim.gameObject.SetActive(true);

        SpineHelper.SetAvatarFromData(m_FriendAvatar, avatarData);
        SpineHelper.DisablePart(m_FriendAvatar, SpineHelper.AvatarPart.MANDRAKE);

        Home_Frontanim.GetComponent<UserCharacter>().FriendAvatarInit(avatarData);
        Home_Frontanim.GetComponent<Seeker>().enabled = true;
        Home_Frontanim.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
    }

    /// <summary>
    /// Same steps as SetAvatar, but applied to the player's own UserCharacter. That character is
    /// looked up on every call instead of being cached, and FriendAvatarInit is still called on it.
    /// </summary>
    public void SetUserAvatar(CharacterIdentity avatarData)
    {
        Transform Home_Frontanim = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "UserCharacter").transform;

        if (!Home_Frontanim.gameObject.activeSelf)
            Home_Frontanim.gameObject.SetActive(true);

        Spine.Unity.SkeletonAnimation Home_Frontanim_SkeletonAnimation =
        ObjectFinder.Seek(Home_Frontanim.gameObject, "aniclip_Front").GetComponent<Spine.Unity.SkeletonAnimation>();

        SpineHelper.SetAvatarFromData(Home_Frontanim_SkeletonAnimation, avatarData);
        SpineHelper.DisablePart(Home_Frontanim_SkeletonAnimation, SpineHelper.AvatarPart.MANDRAKE);

        Home_Frontanim.GetComponent<UserCharacter>().FriendAvatarInit(avatarData);
        Home_Frontanim.GetComponent<Seeker>().enabled = true;
        Home_Frontanim.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
    }

    /// <summary>
    /// Affects only the profile, inventory and sudden-event groups; the star and coin groups are
    /// never touched. When no friend invite is active, value shows or hides the profile and bag.
    /// Hiding also hides the sudden event, but showing does not bring it back and calls
    /// MandTalkManager.ShowRootView instead. While an invite is active, value is ignored and only
    /// the sudden event is hidden.
    /// </summary>
    public void InActiveWithOutCashShop(bool value)
    {
        if (!m_Freind.m_FriendInvite)
        {
            m_UserProfile.gameObject.SetActive(value);
            m_Inven.SetActive(value);
            if (!value)
                m_SuddenEvent.SetActive(false);
            else
            {
                MandTalkManager.ShowRootView();

            }
        }
        else
        {
            m_SuddenEvent.SetActive(false);
        }
    }

    /// <summary>
    /// The three overloads are the same except for the list element type and the level field used
    /// (Level here, UserLevel in the others). num must be a valid index into FriendsList, or the
    /// indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public void SettingFriendInfo(List<VELROVIK.ShareDataFormat.UserFriendHopeList> FriendsList, int num)
    {
        VELROVIK.ShareDataFormat.UserFriendHopeList Friend = FriendsList[num];

        CharacterIdentity identity = new CharacterIdentity();

        identity.m_SkinNum_Hair = Friend.AvataHair;
        identity.m_SkinNum_Face = Friend.AvataFace;
        identity.m_SkinNum_Dress = Friend.AvataDress;
        identity.m_SkinNum_Glasses = Friend.AvataAccessory;
        identity.m_SkinNum_Hat = Friend.AvataHat;
        identity.m_SkinNum_Weapon = Friend.AvataGear;
        identity.m_Personality = Friend.Personality;

        SetAvatar(identity);

        GameObject view_Friend = ObjectFinder.Seek(this.gameObject, "view_Friend");
        // For example, Level 12 and nickname "Mina" give "Lv.12 Mina".
        ObjectFinder.Seek(view_Friend, "lbl_name").GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", Friend.Level, Friend.NickName);
        // The chained assignment stores the town name in m_FriendTownName and shows it on the
        // label at the same time.
        ObjectFinder.Seek(view_Friend, "lbl_town_name").GetComponent<UILabel>().text = m_FriendTownName = Friend.TownName;

        // Selects the icon_class column of the TownHall row whose lv equals the friend's town
        // level. Step moves to that first row before GetInteger reads it, and Release runs only
        // after the value has been used for the class sprite.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", Friend.UserTownLevel), false, new string[] { "icon_class" });
        query.Step();
        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    public void SettingFriendInfo(List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> FriendsList, int num)
    {
        VELROVIK.ShareDataFormat.UserFriendMyFriendList Friend = FriendsList[num];
        CharacterIdentity identity = new CharacterIdentity();

        identity.m_SkinNum_Hair = Friend.AvataHair;
        identity.m_SkinNum_Face = Friend.AvataFace;
        identity.m_SkinNum_Dress = Friend.AvataDress;
        identity.m_SkinNum_Glasses = Friend.AvataAccessory;
        identity.m_SkinNum_Hat = Friend.AvataHat;
        identity.m_SkinNum_Weapon = Friend.AvataGear;
        identity.m_Personality = Friend.Personality;

        SetAvatar(identity);

        GameObject view_Friend = ObjectFinder.Seek(this.gameObject, "view_Friend");
        ObjectFinder.Seek(view_Friend, "lbl_name").GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", Friend.UserLevel, Friend.NickName);
        ObjectFinder.Seek(view_Friend, "lbl_town_name").GetComponent<UILabel>().text = m_FriendTownName = Friend.TownName;

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", Friend.UserTownLevel), false, new string[] { "icon_class" });
        query.Step();
        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    public void SettingFriendInfo(List<VELROVIK.ShareDataFormat.UserFriendSearchList> FriendsList, int num)
    {
        VELROVIK.ShareDataFormat.UserFriendSearchList Friend = FriendsList[num];
        CharacterIdentity identity = new CharacterIdentity();

        identity.m_SkinNum_Hair = Friend.AvataHair;
        identity.m_SkinNum_Face = Friend.AvataFace;
        identity.m_SkinNum_Dress = Friend.AvataDress;
        identity.m_SkinNum_Glasses = Friend.AvataAccessory;
        identity.m_SkinNum_Hat = Friend.AvataHat;
        identity.m_SkinNum_Weapon = Friend.AvataGear;
        identity.m_Personality = Friend.Personality;

        SetAvatar(identity);

        GameObject view_Friend = ObjectFinder.Seek(this.gameObject, "view_Friend");
        ObjectFinder.Seek(view_Friend, "lbl_name").GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", Friend.UserLevel, Friend.NickName);
        ObjectFinder.Seek(view_Friend, "lbl_town_name").GetComponent<UILabel>().text = m_FriendTownName = Friend.TownName;

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", Friend.UserTownLevel), false, new string[] { "icon_class" });
        query.Step();
        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    public void Refresh()
    {
        m_UserProfile.SetNickName(UserInfoManager.m_NickName);
        m_UserProfile.SetTownName(UserInfoManager.m_TownName);
        // Casting to float makes this a fractional division, so 50 exp out of 200 gives 0.25
        // instead of an integer result.
        m_UserProfile.SetLevelProgress(UserInfoManager.prop_Exp / (float)UserInfoManager.m_MaxExp);
        m_UserProfile.SetLevel(UserInfoManager.prop_Level);

        m_BagSlot.text = string.Format("{0}/{1}", InventoryManager.m_Bag_CurrentItemCount, InventoryManager.m_Bag_MaxItemCount);
        // The bar fill is current divided by max, computed as one slot's share times the current
        // count. For example, 10 items in a 40-slot bag give 0.025 × 10 = 0.25.
        ObjectFinder.Seek(m_BagSlot.transform.parent.gameObject, "[pb]").GetComponent<UIProgressBar>().value = (1f / InventoryManager.m_Bag_MaxItemCount) * InventoryManager.m_Bag_CurrentItemCount;
        // The "#,##0" format groups thousands and always prints at least one digit, so 1234567
        // becomes "1,234,567" (the separator follows the current culture) and 0 stays "0".
        m_Cash.text = UserInfoManager.m_Cash.ToString("#,##0");
        m_Coin.text = UserInfoManager.m_Coin.ToString("#,##0");

    }

    /// <summary>
    /// Stops any punch tween still running on the bag icon and resets its scale before starting a
    /// new one. Without this, repeated calls could pile tweens on top of each other and leave the
    /// icon at a wrong size.
    /// </summary>
    public void WiggleBagUI()
    {
        UISprite sprite = ObjectFinder.Seek(m_Inven, "img_icon").GetComponent<UISprite>();
        iTween.Stop(sprite.gameObject);
        sprite.transform.localScale = Vector2.one;

        StartCoroutine(WiggleBagUICoroutine());
    }

    /// <summary>
    /// Waits one frame after WiggleBagUI's stop and reset, then punches the icon's local x and y
    /// scale by 1 over 1 second with an easeOutCirc curve.
    /// </summary>
    IEnumerator WiggleBagUICoroutine()
    {
        yield return null;

        float wiggleTime = 1.0f;
        float wiggleForce = 1;

        UISprite sprite = ObjectFinder.Seek(m_Inven, "img_icon").GetComponent<UISprite>();
        iTween.PunchScale(sprite.gameObject, iTween.Hash("y", wiggleForce, "x", wiggleForce, "time", wiggleTime, "islocal", true, "easetype", "easeOutCirc"));

    }

    /// <summary>
    /// Finds [group_SuddenEvent] again by name instead of using m_SuddenEvent, and then opens its
    /// view.
    /// </summary>
    public void OnClick_SuddenEvent()
    {
        ObjectFinder.Seek(this.gameObject, "[group_SuddenEvent]").GetComponent<view_SuddenEvent>().Onclick_Show();
    }

    /// <summary>
    /// The bag root is activated before Show is called on its rootview_Bag component.
    /// </summary>
    public void onclick_ResourceBag()
    {
        GameObject rootview_Bag = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Bag");
        rootview_Bag.SetActive(true);
        rootview_Bag.GetComponent<rootview_Bag>().Show();
    }

    /// <summary>
    /// The main UI is hidden on every path, including when nothing else opens. With no object, the
    /// user window is activated, initialised with false and opened on the player's own info card.
    /// With an object, the cash shop opens only if it is not already active, on the STAR or COIN
    /// tab chosen by the object's exact name. Any other name only hides the main UI.
    /// </summary>
    public void OpenWindow(GameObject obj = null)
    {
        MapManager.Show_MainUI(false);

        if (obj == null)
        {
            m_UserWindow.SetActive(true);
            m_UserWindow.GetComponent<rootview_UserWindow>().Initialize(false);
            m_UserWindow.GetComponent<rootview_UserWindow>().OpenMyInfoCard();
        }
        else
        {
            if (!m_Cashshop.activeSelf)
            {
                if (obj.name == "[group_star]")
                {
                    m_Cashshop.GetComponent<rootview_Cashshop>().ChangeTab(CashCategory.STAR);
                    m_Cashshop.GetComponent<rootview_Cashshop>().Show();
                }
                else if (obj.name == "[group_coin]")
                {
                    m_Cashshop.GetComponent<rootview_Cashshop>().ChangeTab(CashCategory.COIN);
                    m_Cashshop.GetComponent<rootview_Cashshop>().Show();
                }
            }
        }
    }

    /// <summary>
    /// Every child except [group_SuddenEvent] is set to !val, and then view_Friend is set to val.
    /// So true shows only the friend panel alongside the sudden event, false shows the player HUD
    /// without the friend panel, and the sudden-event group is never touched.
    /// </summary>
    public void ViewFriend(bool val)
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            if (this.gameObject.transform.GetChild(i).name != "[group_SuddenEvent]")
            {
                this.gameObject.transform.GetChild(i).gameObject.SetActive(!val);
                if (this.gameObject.transform.GetChild(i).name == "view_Friend")
                {
                    this.gameObject.transform.GetChild(i).gameObject.SetActive(val);
                }
            }
        }
    }
}
