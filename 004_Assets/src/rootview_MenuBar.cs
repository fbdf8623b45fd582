/*
 * Drives the town screen's menu bar and the friend-visit overlay. Init looks up the child groups
 * and sibling root views once, and the click handlers then open those views, slide the map editor
 * in or out, or fire "show" and "hide" triggers on the Animator. For friend visits,
 * SettingFriendMenu picks a layout: my-friend (previous and next neighbours plus a scrolling
 * friend list) or non-friend (an add-friend button). Both layouts read the list and current index
 * kept on the shared MakeCity_Friend object. Moving to another friend sends a town-info request,
 * and its response unpacks the town and rebuilds the city. Init must run first, because every
 * handler dereferences the fields it fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using OwlLibForUnity.Network;
using ShareLogic;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using System.IO.Pipes;

/// <summary>
/// Holds no game data of its own: the friend list, current index and view mode all live on
/// MakeCity_Friend, and this component only mirrors them into the UI.
/// </summary>
public class rootview_MenuBar : MonoBehaviour
{
    AssetResourcePool   m_ResourcePool  = null;
    
    GameObject m_Gacha = null;
    GameObject m_go_Store   = null;   
    GameObject m_go_Inventory   = null;
    GameObject m_go_ResourceBag = null;
    GameObject m_go_Mailbox = null;
    GameObject m_btn_Menu   = null;   
    GameObject m_Center     = null;
    GameObject m_Left       = null;
    GameObject m_Right      = null;
    GameObject m_view_MapEditor     = null;

    GameObject m_FriendMenu_Default     = null;
    GameObject m_BtnFriendsList         = null;
    UIScrollView m_FriendMenu_List      = null;
    UIWrapContent m_Group_List          = null;
    float[] m_PosX = new float[] { -116, -210, -300, -390, -478, -564, -267 };

    /// <summary>
    /// GROUP, KEY and UID are editable in the inspector and are passed unchanged to ShowDialog by
    /// OnClick_NovelTest.
    /// </summary>
    public int GROUP = 1;
    public int KEY = 1;
    public int UID = 1;

    [HideInInspector]
    public bool m_subMenuOpend   = false;
    
    GameObject m_UserWindow = null;
    GameObject m_PlantBook  = null;
    MakeCity_Friend         m_Friend = null;
    TweenPosition           m_Shadow = null;
    [HideInInspector]
    public bool m_TweenFlag     = false;
    [HideInInspector]
    public bool m_FriendTween    = true;


    Animator                m_Ani    = null;

    public void Init()
    {
        
        m_ResourcePool = Undisposables.m_ResourcePool;

        // The Animator has to be found first, because the menu button on the next line is searched
        // for under its GameObject.
        m_Ani           = ObjectFinder.Seek(this.gameObject, "view_UserTown").GetComponent<Animator>();        
        m_btn_Menu      = ObjectFinder.Seek(m_Ani.gameObject, "[group_center]","[btn_show_menu]");
        m_Center        = ObjectFinder.Seek(this.gameObject, "view_UserTown", "[group_center]");
        m_Left          = ObjectFinder.Seek(this.gameObject, "view_UserTown", "[group_left]");
        m_Right         = ObjectFinder.Seek(this.gameObject, "view_UserTown", "[group_right]");

        GameObject temp = GameObject.Find("UI");
        m_view_MapEditor = ObjectFinder.Seek(temp, "rootview_MapEditor");
        m_go_Store = ObjectFinder.Seek(temp, "rootview_Store");
        m_Gacha = ObjectFinder.Seek(temp, "rootview_Gacha");
        m_go_Inventory = ObjectFinder.Seek(temp, "rootview_Inventory");
        m_go_ResourceBag = ObjectFinder.Seek(temp, "rootview_Bag");
        m_PlantBook = ObjectFinder.Seek(temp, "rootview_PlantBook");
        m_go_Mailbox = ObjectFinder.Seek(temp, "rootview_Mailbox");
        m_UserWindow = ObjectFinder.Seek(temp, "rootview_UserWindow");
        // Parks the map editor at y = -1000, the same rest position that LaunchMapEditor(false)
        // tweens it back to.
        m_view_MapEditor.transform.localPosition = new Vector3(0, -1000, 0);

        GameObject Group_friend = ObjectFinder.Seek(this.gameObject, "view_FriendMenu");
        
        m_Shadow = ObjectFinder.Seek(Group_friend, "img_shadow").GetComponent<TweenPosition>();
               
        m_FriendMenu_Default    = ObjectFinder.Seek(Group_friend, "[group_default]");
        m_BtnFriendsList        = ObjectFinder.Seek(Group_friend, "[btn_friend_list]");
        m_FriendMenu_List       = ObjectFinder.Seek(Group_friend, "[group_friend_list]").GetComponent<UIScrollView>();
        // Depends on m_FriendMenu_List being assigned on the line above, since the wrap content is
        // looked up beneath the scroll view.
        m_Group_List            = ObjectFinder.Seek(m_FriendMenu_List.gameObject, "[group_list]").GetComponent<UIWrapContent>();

        // The friend state object is taken from the persistent Undisposables object rather than
        // the UI tree, so it is shared with the code that builds friend towns.
        m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
    }
    public void OnFinished_Tween()
    {
        // Only clears the tween flag once the sub-menu has been opened, so a tween that finishes
        // earlier leaves the flag as it was.
        if (m_subMenuOpend)
            m_TweenFlag = false;
    }
    public void onclick_ConsumeBag()
    {        
        // The consumable bag is looked up on every click instead of being cached in Init.
        GameObject temp = GameObject.Find("UI");
        GameObject go_root = ObjectFinder.Seek(temp, "rootview_ConsumableBag");
        rootview_ConsumableBag root = go_root.GetComponent<rootview_ConsumableBag>();

        root.Open();
    }


    public void OpenSubMenu()
    {
        // The rating prompt is offered only from level 3 upward, and only while Check_BegGrade
        // allows it.
        if (UserInfoManager.prop_Level >= 3 && Check_BegGrade())
        {
            // The preference is stored as "ok" before the box is shown, so Check_BegGrade returns
            // false afterwards and the prompt appears at most once.
            PlayerPrefs.SetString("beg_grade", "ok");
            List<mbox_Window_Confirm.OnEndDelegate> List_btn = new List<mbox_Window_Confirm.OnEndDelegate>();
            // The first callback opens the store page. The second is empty, so choosing it just
            // dismisses the box.
            List_btn.Add(
                delegate ()
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.syderex.mandtown.kor");
                }
            );
            List_btn.Add(
                delegate ()
                {
                }
            );
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(44), List_btn); // 평가 어플
        }

        // The sub-menu opens whether or not the rating prompt was shown.
        m_subMenuOpend = true;
        m_Ani.SetTrigger("show");
    }
    
    /// <summary>
    /// Returns false whenever the game setting is off. Otherwise it returns false only when the
    /// stored preference is exactly "ok". For example, "" gives true, "ok" gives false, and any
    /// other stored text gives true.
    /// </summary>
    bool Check_BegGrade()
    {
        if (GameSettings.beg_grade == false)
            return false;

        if (PlayerPrefs.GetString("beg_grade") == string.Empty)
            return true;
        else if (PlayerPrefs.GetString("beg_grade").Equals("ok"))
            return false;
        else
            return true;
    }

    public void CloseSubMenu()
    {
        m_Ani.SetTrigger("hide");
    }
    public void ShowTopMenu(bool arg_Flag)
    {
        gameObject.SetActive(arg_Flag);
    }

    public void LaunchMapEditor(bool arg_Flag)
    {
        // Opening shows the editor, clears the new-item icon for house inventory, and over 0.5 s
        // moves the menu button to y = -130 and the editor to y = -295.
        if (arg_Flag == true)
        {
            m_view_MapEditor.SetActive(true);
            NewManager.SetNewIcon(NewManager.Type.INVEN_HOUSE, false);
            
            iTween.MoveTo(m_btn_Menu, iTween.Hash("islocal", true, "y", -130, "time", 0.5f));
            iTween.MoveTo(m_view_MapEditor, iTween.Hash("islocal", true, "y", -295, "time", 0.5f));
        }
        else
        {            
            // Closing moves the menu button back to y = 0 over 0.5 s and returns the editor to its
            // y = -1000 rest position over 1 s.
            m_view_MapEditor.SetActive(false);
            iTween.MoveTo(m_btn_Menu, iTween.Hash("islocal", true, "y", 0, "time", 0.5f));
            iTween.MoveTo(m_view_MapEditor, iTween.Hash("islocal", true, "y", -1000, "time", 1f));
        }
    }

    public void NewMail(bool arg_New)
    {
        // Shows or hides the badge label under the mail button in the left group.
        GameObject go_Btn = ObjectFinder.Seek(m_Left, "[btn_mail]", "lbl_Badge");
        go_Btn.SetActive(arg_New);
    }

    /// <summary>
    /// Puts a town-level class icon on a row. It reads icon_class from the TownHall row whose lv
    /// matches level, sets that icon from the CLASSICON atlas on the row's img_class sprite, marks
    /// the sprite as not disposable, and releases the query.
    /// </summary>
    void SetLevelSprite(GameObject obj, int level)
    {
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", level), false, "icon_class");
        query.Step();

        UISprite sprite_class = ObjectFinder.Seek(obj, "img_class").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(sprite_class, AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"), false);
        m_ResourcePool.SetSpriteDisposable(sprite_class, false);
        query.Release();

    }    

    void CreateList()
    {
        // maxIndex is the last valid row index. For example, 5 friends give 4, and an empty list
        // gives -1.
        m_Group_List.maxIndex = m_Friend.m_MyFriendsList.Count - 1;
        // The wrap content calls Create_MyFriendsList each time it recycles a row for another
        // index. The callback is attached before ResetChildPositions, so the rows repositioned
        // there are filled by it.
        m_Group_List.onInitializeItem = Create_MyFriendsList;
        m_Group_List.ResetChildPositions();
        // Scrolls the list back to its start.
        m_FriendMenu_List.SetDragAmount(0, 0, false);
    }

    void Create_MyFriendsList(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // Negative indices get no row, and indices at or past the list count deactivate the row.
        if (realIndex < 0)
            return;
        if (realIndex < m_Friend.m_MyFriendsList.Count)
        {
            if (!arg_This.activeSelf)
                arg_This.SetActive(true);
            // The friend whose town is currently shown (m_SinkNum) gets the sink icon, its check
            // mark hidden, and its button disabled, so that row cannot be used to visit the same
            // town again.
            if (m_Friend.m_SinkNum == realIndex)
            {
                ObjectFinder.Seek(arg_This, "[group_check]").SetActive(false);
                ObjectFinder.Seek(arg_This, "img_sink").SetActive(true);
                arg_This.GetComponent<UIButton>().enabled = false;
            }
            else
            {
                // Rows are recycled, so the current-town styling has to be undone explicitly on
                // every other index.
                if (ObjectFinder.Seek(arg_This, "img_sink").activeSelf)
                    ObjectFinder.Seek(arg_This, "img_sink").SetActive(false);
                if (!arg_This.GetComponent<UIButton>().enabled)
                    arg_This.GetComponent<UIButton>().enabled = true;
            }

            // The row name is set to its list index. OnClick_GotoFriend parses it back to find
            // which friend was tapped.
            arg_This.name = realIndex.ToString();
            // Names longer than 4 characters are cut with an ellipsis. For example, "ABCDEFG"
            // becomes "ABCD...", while "ABCD" is shown in full.
            if (m_Friend.m_MyFriendsList[realIndex].NickName.Length > 4)
                ObjectFinder.Seek(arg_This,"[group_name]","lbl_name").GetComponent<UILabel>().text = string.Format("{0}...", m_Friend.m_MyFriendsList[realIndex].NickName.Substring(0, 4));
            else
                ObjectFinder.Seek(arg_This,"[group_name]", "lbl_name").GetComponent<UILabel>().text = string.Format("{0}", m_Friend.m_MyFriendsList[realIndex].NickName);
            ObjectFinder.Seek(arg_This, "[group_name]", "lbl_lv").GetComponent<UILabel>().text = string.Format("{0}", m_Friend.m_MyFriendsList[realIndex].UserLevel);
            // The help check mark is driven by IsHelpCheck only for rows other than the current
            // town, which was already hidden above.
            if (m_Friend.m_SinkNum != realIndex)
            {                
                if (m_Friend.m_MyFriendsList[realIndex].IsHelpCheck)
                {
                    ObjectFinder.Seek(arg_This, "[group_check]").SetActive(true);
                }
                else
                {
                    ObjectFinder.Seek(arg_This, "[group_check]").SetActive(false);
                }
            }
            SetLevelSprite(arg_This, m_Friend.m_MyFriendsList[realIndex].UserTownLevel);
        }
        else
        {
            arg_This.SetActive(false);
        }
    }

    public void ViewFriend(bool val)
    {
        // Every child is set to the opposite of val, and then view_FriendMenu alone is set to val.
        // With val true, all other groups hide and only the friend menu shows; with val false, the
        // reverse happens.
        for (int i = 0; i < this.gameObject.transform.childCount; ++i)
        {
            this.gameObject.transform.GetChild(i).gameObject.SetActive(!val);
            if (this.gameObject.transform.GetChild(i).name == "view_FriendMenu")
                this.gameObject.transform.GetChild(i).gameObject.SetActive(val);
        }
    }

    void SettingFriendUI(bool myfriend)//내 친구는 타운가기와 방명록이 있지만 아닌 경우는 친구 신청 버튼이 보이게끔
    {
        if (myfriend == true)
        {
            m_BtnFriendsList.SetActive(true);
            GameObject defaultleft = ObjectFinder.Seek(m_FriendMenu_Default, "[group_left]");
            defaultleft.SetActive(true);
            GameObject _name = ObjectFinder.Seek(defaultleft, "[group_prev]", "[group_name]");
            // Resets the next button to x = 48 each time, because the branch below may have moved
            // it on an earlier call.
            ObjectFinder.Seek(defaultleft, "[group_next]").transform.localPosition = new Vector3(48, 0, 0);
            // At index 0 there is no previous friend, so the previous group hides and the next
            // group slides to x = -50 to take its place.
            if (m_Friend.m_SinkNum == 0)
            {
                ObjectFinder.Seek(defaultleft, "[group_prev]").SetActive(false);
                ObjectFinder.Seek(defaultleft, "[group_next]").transform.localPosition = new Vector3(-50, 0, 0);
            }
            else
            {
                ObjectFinder.Seek(defaultleft, "[group_prev]").SetActive(true);
                // The previous neighbour is entry m_SinkNum - 1, with the same 4-character
                // truncation as the list rows.
                if (m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName.Length > 4)
                    ObjectFinder.Seek(_name, "lbl_name").GetComponent<UILabel>().text = string.Format("{0}...", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName.Substring(0, 4));
                else
                    ObjectFinder.Seek(_name, "lbl_name").GetComponent<UILabel>().text = string.Format("{0}", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName);
                if(m_Friend.m_MyFriendsList[m_Friend.m_SinkNum-1].IsHelpCheck)
                {
                    ObjectFinder.Seek(defaultleft, "[group_prev]","[group_check]").SetActive(true);
                }
                else
                {
                    ObjectFinder.Seek(defaultleft, "[group_prev]", "[group_check]").SetActive(false);
                }

                ObjectFinder.Seek(_name, "lbl_lv").GetComponent<UILabel>().text = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].UserLevel.ToString();
                SetLevelSprite(ObjectFinder.Seek(defaultleft, "[group_prev]"), m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].UserTownLevel);
            }

            _name = ObjectFinder.Seek(defaultleft, "[group_next]", "[group_name]");
            // At the last index there is no next friend, so the next group hides. With a single
            // friend, both neighbours end up hidden.
            if (m_Friend.m_SinkNum == m_Friend.m_MyFriendsList.Count - 1)
                ObjectFinder.Seek(defaultleft, "[group_next]").SetActive(false);
            else
            {
                ObjectFinder.Seek(defaultleft, "[group_next]").SetActive(true);
                if (m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName.Length > 4)
                    ObjectFinder.Seek(_name, "lbl_name").GetComponent<UILabel>().text = string.Format("{0}...", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName.Substring(0, 4));
                else
                    ObjectFinder.Seek(_name, "lbl_name").GetComponent<UILabel>().text = string.Format("{0}", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName);

                if(m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].IsHelpCheck)
                {
                    ObjectFinder.Seek(defaultleft, "[group_next]", "[group_check]").SetActive(true);
                }
                else
                {
                    ObjectFinder.Seek(defaultleft, "[group_next]", "[group_check]").SetActive(false);
                }

                ObjectFinder.Seek(_name, "lbl_lv").GetComponent<UILabel>().text = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].UserLevel.ToString();
                SetLevelSprite(ObjectFinder.Seek(defaultleft, "[group_next]"), m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].UserTownLevel);
            }

            // Visiting a friend offers the guest book and hides the add-friend button.
            GameObject defaultcenter = ObjectFinder.Seek(m_FriendMenu_Default, "[group_center]");
            ObjectFinder.Seek(defaultcenter, "[btn_addfriend]").SetActive(false);
            ObjectFinder.Seek(defaultcenter, "[btn_guestbook]").SetActive(true);
        }
        else
        {
            // For towns that are not a friend's, the friend list button and the neighbour group
            // are hidden, and add-friend replaces the guest book.
            m_BtnFriendsList.SetActive(false);
            ObjectFinder.Seek(m_FriendMenu_Default, "[group_left]").SetActive(false);
            GameObject defaultcenter = ObjectFinder.Seek(m_FriendMenu_Default, "[group_center]");
            ObjectFinder.Seek(defaultcenter, "[btn_addfriend]").SetActive(true);
            ObjectFinder.Seek(defaultcenter, "[btn_guestbook]").SetActive(false);
        }
    }
    public void SettingFriendMenu(List<UserFriendMyFriendList> FriendsList, int num)
    {
        // The shadow tween is disabled during setup. OnClick_FriendList turns it back on when it
        // is first used.
        m_Shadow.enabled = false;
        SettingFriendUI(true);
        // Only the my-friend overload builds the scrolling list. The search and request overloads
        // set up the non-friend layout alone.
        CreateList();
    }
    public void SettingFriendMenu(List<UserFriendSearchList> FriendsList, int num)
    {
        m_Shadow.enabled = false;
        SettingFriendUI(false);
    }
    public void SettingFriendMenu(List<UserFriendHopeList> FriendsList, int num)
    {
        m_Shadow.enabled = false;
        SettingFriendUI(false);
    }

    public void OnClick_FriendList()
    {
        if (m_Shadow.enabled == false)
            m_Shadow.enabled = true;
        // The first click plays the shadow forward and hides the default panel at once, and
        // OnFinished_Shadow then shows the list. The next click reverses the shadow, rewinds it,
        // and hides the list, after which OnFinished_Shadow shows the default panel again.
        if (m_FriendTween)
        {
            m_FriendTween = false;
            m_Shadow.PlayForward();
            m_FriendMenu_Default.SetActive(false);
        }
        else
        {
            m_FriendTween = true;
            m_Shadow.PlayReverse();
            m_Shadow.ResetToBeginning();

            m_FriendMenu_List.gameObject.SetActive(false);
        }
    }

    public void OnClick_Previous()
    {
        // Reads the previous friend's key before decrementing m_SinkNum. This expects m_SinkNum >
        // 0, which SettingFriendUI keeps by hiding the previous button at index 0.
        FriendUserTownInfoRequest Info = new FriendUserTownInfoRequest();
        Info.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Info.FriendUserKey = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].FriendUserKey;

        m_Friend.m_SinkNum = m_Friend.m_SinkNum - 1;
        m_Friend.m_MyFriend = true;
        // The request carries the stored transaction serial, and the reply goes to
        // response_FriendUserTownInfoResponse.
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", Info, response_FriendUserTownInfoResponse);
    }

    public void OnClick_Next()
    {
        FriendUserTownInfoRequest Info = new FriendUserTownInfoRequest();
        Info.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        // Mirror of OnClick_Previous. It expects m_SinkNum to be below the last index, where
        // SettingFriendUI hides the next button.
        Info.FriendUserKey = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].FriendUserKey;

        m_Friend.m_SinkNum = m_Friend.m_SinkNum + 1;
        m_Friend.m_MyFriend = true;
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", Info, response_FriendUserTownInfoResponse);
    }

    public void OnClick_GuestBook()
    {
        // The guest book view is searched for among the siblings under this object's parent.
        GameObject UI = ObjectFinder.Seek(this.gameObject.transform.parent.gameObject, "rootview_GuestBook");
        UI.GetComponent<rootview_GuestBook>().Open();
    }
    
    public void OnClick_AddFriend()
    {
        // When m_ViewNum is 2, the entry at m_SinkNum in the search list is sent a friend request.
        // When it is 3, the entry at m_SinkNum in the request list is accepted with IsConfirm
        // true. Any other mode, or an empty or null list, sends nothing.
        if (m_Friend.m_ViewNum == 2 && m_Friend.m_SearchFriendsList != null && m_Friend.m_SearchFriendsList.Count != 0)
        {
            FriendUserHopeRequest Info = new FriendUserHopeRequest();
            Info.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Info.HopeUserKey = m_Friend.m_SearchFriendsList[m_Friend.m_SinkNum].FriendUserKey;

            Undisposables.m_NetworkManager.Send<FriendUserHopeRequest, FriendUserHopeResponse>(Info, response_FriendUserHopeResponse);

        }
        else if (m_Friend.m_ViewNum == 3 && m_Friend.m_HopeFriendsList != null && m_Friend.m_HopeFriendsList.Count != 0)
        {
            FriendUserHopeConfirmRequest Info = new FriendUserHopeConfirmRequest();
            Info.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Info.HopeKey = m_Friend.m_HopeFriendsList[m_Friend.m_SinkNum].HopeKey;
            Info.HopeUserKey = m_Friend.m_HopeFriendsList[m_Friend.m_SinkNum].HopeUserKey;
            Info.IsConfirm = true;

            Undisposables.m_NetworkManager.Send<FriendUserHopeConfirmRequest, FriendUserHopeConfirmResponse>(Info, response_FriendUserHopeConfirmResponse);
        }
    }

    public void OnClick_MyTown()
    {
        // Returning home sets the train flag, zeroes the camera interval, starts the camera train,
        // clears the invite flag, and activates the directing view.
        m_Friend.m_TrainAni = true;
        cam_Main arg_Cam = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
        arg_Cam.prop_Interval = 0;
        arg_Cam.StandActiveObject(false);
        arg_Cam.StartTrain();
        m_Friend.m_FriendInvite = false;
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Directing").SetActive(true);
    }
    /// <summary>
    /// Second half of the OnClick_FriendList toggle, run when the shadow tween ends.
    /// </summary>
    public void OnFinished_Shadow()
    {
        if (m_FriendTween)
            m_FriendMenu_Default.SetActive(true);
        else
            m_FriendMenu_List.gameObject.SetActive(true);
    }
    public void OnClick_GotoFriend(GameObject obj)
    {
        // The row name holds the list index written by Create_MyFriendsList. For example, a row
        // named "3" visits m_MyFriendsList[3] and makes 3 the current index.
        int num = int.Parse(obj.name);

        FriendUserTownInfoRequest Info = new FriendUserTownInfoRequest();
        Info.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Info.FriendUserKey = m_Friend.m_MyFriendsList[num].FriendUserKey;

        m_Friend.m_SinkNum = num;
        m_Friend.m_MyFriend = true;
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", Info, response_FriendUserTownInfoResponse);
    }

    void response_FriendUserHopeConfirmResponse(BinaryPacket<FriendUserHopeConfirmResponse> packet)
    {
        // Result 0 means success. Only then is the response's transaction serial stored for the
        // next request. Any other result changes nothing.
        if(packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2760)); // 친구가 되었습니다.
            GameObject AddFriend = ObjectFinder.Seek(m_FriendMenu_Default, "[group_center]", "[btn_addfriend]");
            if (AddFriend.activeSelf)
                AddFriend.SetActive(false);
            GameObject temp = GameObject.Find("UI");
            GameObject go_root = ObjectFinder.Seek(temp, "rootview_Friends");
            rootview_Friends root = go_root.GetComponent<rootview_Friends>();

            // The friend count on the friends view goes up by one, and its maximum is kept.
            root.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, root.m_Count_Now + 1, root.m_Count_Max);
        }
    }
    void response_FriendUserHopeResponse(BinaryPacket<FriendUserHopeResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // After a request is sent, the add-friend button is hidden so it cannot be sent twice
            // from this view.
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2731)); // 친구신청을 보냈습니다.
            GameObject AddFriend = ObjectFinder.Seek(m_FriendMenu_Default, "[group_center]", "[btn_addfriend]");
            if (AddFriend.activeSelf)
                AddFriend.SetActive(false);
        }
    }

    /// <summary>
    /// Receives the unwrapped response from HttpSend rather than a BinaryPacket, and does not
    /// update the transaction serial.
    /// </summary>
    void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            m_Friend.m_TrainAni = false;
            // The town arrives compressed. It is unpacked into UserTownInfomation and stored on
            // MakeCity_Friend before CitySetting rebuilds the city from it.
            m_Friend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);
            m_Friend.CitySetting();
        }
    }

    public void OnClick_Gacha()
    {
        rootview_Gacha root = m_Gacha.GetComponent<rootview_Gacha>();
        // The gacha data is refreshed from its cooldown slot data before the view opens.
        root.SettingData(root.m_CoolDownSlotData, true);
        root.Open();
    }

    public void OnClick_Store()
    {
        // Store and inventory are activated before Initialize is called on their components.
        m_go_Store.SetActive(true);
        m_go_Store.GetComponent<rootview_Store>().Initialize();
        
    }

    public void OnClick_Inventory()
    {
        m_go_Inventory.SetActive(true);
        // The inventory always opens on the house category.
        m_go_Inventory.GetComponent<rootview_Inventory>().Initialize(Category.HOUSE);
    }

    public void OnClick_ResourceBag()
    {
        m_go_ResourceBag.SetActive(true);
        m_go_ResourceBag.GetComponent<rootview_Bag>().Show();
    }

    public void onclick_EditMode(bool arg_Lock = false)
    {        
        // The editor receives the inverse of arg_Lock in an object array, then the top menu hides
        // and the editor slides in.
        m_view_MapEditor.GetComponent<rootview_MapEditor>().Show(new object[] { !arg_Lock });
        ShowTopMenu(false);
        LaunchMapEditor(true);
    }


    public void onclick_Option()
    {        
        GameObject temp = GameObject.Find("UI");
        GameObject go_root = ObjectFinder.Seek(temp, "rootview_Option");
        rootview_Option root = go_root.GetComponent<rootview_Option>();

        root.Show();
    }

    public void Open_FriendWindow()
    {
        m_UserWindow.SetActive(true);
        // The user window is initialised with false before the friend card is opened.
        m_UserWindow.GetComponent<rootview_UserWindow>().Initialize(false);
        m_UserWindow.GetComponent<rootview_UserWindow>().OpenFriendCard();
    }
    public void Open_PlantBook()
    {
        m_PlantBook.GetComponent<rootview_PlantBook>().Show();
    }

    public void OnClick_Mail()
    {        
        m_go_Mailbox.GetComponent<rootview_Mailbox>().Show();                
    }

    public void OnClick_Friends()
    {
        GameObject temp = GameObject.Find("UI");
        GameObject go_root = ObjectFinder.Seek(temp, "rootview_Friends");
        rootview_Friends root = go_root.GetComponent<rootview_Friends>();

        root.Open();
    }

    public void OnClick_NovelTest()
    {
        // Opens a dialog using the inspector values GROUP, KEY and UID.
        ObjectFinder.SeekRootView(ObjectFinder.RootViewName.rootview_Dialog).GetComponent<rootview_Dialog>().ShowDialog(GROUP, KEY, true, null, UID);
    }
}
