/*
 * Shows the detail window for one quest. Show takes the Quest, and Refresh loads its quest row and
 * its mandrake row from SQLite. A fixed series of setters then fills the portrait, the title, up
 * to four condition rows, the rewards and the buttons, and resizes the window to the number of
 * conditions shown. Both query handles stay open while the window is up, because
 * onclick_InstantWork reads the quest row again; Hide releases them. The button handlers send
 * accept, complete, cash-complete or cancel requests through model_NormalQuest and react in the
 * response callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class rootview_quest_Center : View
{
    /// <summary>
    /// Atlas taken from the first condition row's resource sprite at Initialize;
    /// SetQuestConditionSprite puts it back on each row's sprite before choosing an icon.
    /// </summary>
    protected UIAtlas			m_OriginAtlasBackup		= null;
    protected AssetResourcePool m_ResourcePool			= null;

    protected UILabel			m_lbl_QuestTitle		= null;
    protected UILabel			m_lbl_QuestMessage		= null;

    protected GameObject		m_go_view_RewardItem	= null;
    protected GameObject		m_go_view_EXP			= null;
    protected GameObject		m_go_view_Coin			= null;
    protected GameObject		m_go_view_Desire		= null;

    protected UILabel			m_lbl_reward_EXP		= null;
    protected UILabel			m_lbl_reward_Coin		= null;
    protected UILabel			m_lbl_reward_Desire		= null;

    /// <summary>
    /// Query positioned on the linked quest's row by Refresh; onclick_InstantWork reads
    /// cash_instant from it, and Hide releases it.
    /// </summary>
    protected SQLiteQuery		m_qr_QuestInfo			= null;
    /// <summary>
    /// Row for the quest's mandrake, looked up with the quest row's uid_mandrake value.
    /// </summary>
    protected SQLiteQuery		m_qr_MandrakeInfo		= null;

    protected GameObject		m_go_btn_OK				= null;
    protected GameObject		m_go_btn_InstantWork	= null;
    protected GameObject		m_go_btn_Cancel			= null;

    protected GameObject		m_go_RewardBoard		= null;
    protected GameObject		m_go_Frame				= null;

    /// <summary>
    /// Action of the OK button as chosen by SetButtonState: NEW accepts, DONE completes, and any
    /// other value makes onclick_OK do nothing.
    /// </summary>
    protected QuestState		m_qstate_btn_OK			= QuestState.NONE;
    /// <summary>
    /// Quest passed to Show; Refresh and every handler read it, so Show must run before any of
    /// them.
    /// </summary>
    protected Quest				m_LinkedQuest			= null;

    public rootview_quest_Center ()
        : base ()
    {
    }

    public override void Initialize (bool arg_ApplySub)
    {
        base.Initialize (arg_ApplySub);

        DebugHelper.Log ("rootview_quest_Center : AWake!");

        GameObject go_Root_QuestList = ObjectFinder.Seek (this.gameObject, "Root", "view_QuestList");
        GameObject go_grid_Detail = ObjectFinder.Seek (go_Root_QuestList, "grid_DetailQuests");

        m_ResourcePool = Undisposables.m_ResourcePool;

        m_go_Frame = ObjectFinder.Seek (go_Root_QuestList, "[window]");
        m_go_RewardBoard = ObjectFinder.Seek (go_Root_QuestList, "view_RewardBoard");
        m_lbl_QuestTitle = ObjectFinder.Seek (go_Root_QuestList, "[window_header]", "lbl_title").GetComponent<UILabel> ();
        m_lbl_QuestMessage = ObjectFinder.Seek (go_Root_QuestList, "lbl_Message").GetComponent<UILabel> ();
        m_go_view_EXP = ObjectFinder.Seek (m_go_RewardBoard, "view_Exp");
        m_go_view_Coin = ObjectFinder.Seek (m_go_RewardBoard, "view_Coin");
        m_go_view_Desire = ObjectFinder.Seek (m_go_RewardBoard, "view_Desire");
        m_go_view_RewardItem = ObjectFinder.Seek (m_go_RewardBoard, "view_Item");
        m_lbl_reward_EXP = ObjectFinder.Seek (m_go_view_EXP, "lbl_value").GetComponent<UILabel> ();
        m_lbl_reward_Coin = ObjectFinder.Seek (m_go_view_Coin, "lbl_value").GetComponent<UILabel> ();
        m_lbl_reward_Desire = ObjectFinder.Seek (m_go_view_Desire, "lbl_value").GetComponent<UILabel> ();
        m_go_btn_OK = ObjectFinder.Seek (go_Root_QuestList, "btn_OK");
        m_go_btn_InstantWork = ObjectFinder.Seek (go_Root_QuestList, "btn_InstantWork");
        m_go_btn_Cancel = ObjectFinder.Seek (go_Root_QuestList, "btn_Cancel");
        // Row 0's sprite supplies the atlas that SetQuestConditionSprite later assigns to all four
        // rows.
        GameObject go_DetailQuest = ObjectFinder.Seek (go_grid_Detail, "DetailQuest_" + 0.ToString ());

        UISprite spr_Resource = ObjectFinder.Seek (go_DetailQuest, "spr_Resource").GetComponent<UISprite> ();
        m_OriginAtlasBackup = spr_Resource.atlas;
    }

    public override void Show (params object[] arg_Params)
    {
        base.Show ();

        GameObject go_Root = ObjectFinder.Seek (this.gameObject, "Root");
        // Forces the Root panel fully opaque every time the window opens.
        go_Root.GetComponent<UIPanel>().alpha = 1;

        // The first parameter must be a Quest: the cast throws on any other type, and indexing
        // throws when no parameter is given.
        m_LinkedQuest = (Quest)arg_Params [0];
        this.gameObject.SetActive (true);
        Refresh ();
    }

    public override void Hide ()
    {
        base.Hide ();

        // Each query is released and then nulled, so a second Hide does not release it again.
        if (m_qr_MandrakeInfo != null) {
            m_qr_MandrakeInfo.Release ();
            m_qr_MandrakeInfo = null;
        }
        if (m_qr_QuestInfo != null) {
            m_qr_QuestInfo.Release ();
            m_qr_QuestInfo = null;
        }
    }

    public override void Refresh ()
    {
        base.Refresh ();

        DebugHelper.Log ("[Veltalor] Show Quest! / QuestUID => {0}", m_LinkedQuest.m_uid);

        // The quest row is read first because the mandrake lookup needs its uid_mandrake value;
        // each Step moves a query to the first result row, which all the setters below read.
        m_qr_QuestInfo = DBWrapper.GetQuestInfo (m_LinkedQuest.m_uid);
        m_qr_QuestInfo.Step ();

        m_qr_MandrakeInfo = DBWrapper.GetMandrakeInfo (m_qr_QuestInfo.GetInteger ("uid_mandrake"));
        m_qr_MandrakeInfo.Step ();

        // SetButtonState runs last and sets m_qstate_btn_OK, which onclick_OK reads later.
        SetMandrakeNameAndMessage ();
        SetQuestTitleAndMessage ();
        SetQuestsState ();
        SetRewards ();
        SetButtonState ();
    }

    public void onclick_CloseQuest ()
    {
        Hide ();
    }

    public void onclick_OK ()
    {
        if (m_qstate_btn_OK == QuestState.NEW) {
            model_NormalQuest.AcceptQuest (
                m_LinkedQuest,
                new model_NormalQuest.AcceptDelegate (response_AcceptQuest)
            );
        } else if (m_qstate_btn_OK == QuestState.DONE) {

            DebugHelper.Log ("QuestUID - Complete {0}", m_LinkedQuest.m_uid);

            model_NormalQuest.CompleteQuest (
                m_LinkedQuest,
                new model_NormalQuest.CompleteDelegate (response_CompleteQuest)
            );
        }
    }

    public void onclick_InstantWork ()
    {
        List<mbox_Window_Confirm.OnEndDelegate> arrCallbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
        // The confirm box appears only when CheckCurrencyEnough passes for the quest's
        // cash_instant price; otherwise this handler does nothing.
        if (UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_qr_QuestInfo.GetInteger("cash_instant")))
        {
            // The first callback completes the quest with cash and reuses response_CompleteQuest;
            // the second does nothing.
            arrCallbacks.Add(delegate(){
                model_NormalQuest.CompleteQuestWithCash(m_LinkedQuest, new model_NormalQuest.CompleteDelegate(response_CompleteQuest));
            });
            arrCallbacks.Add(delegate(){
                return;
            });
            MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), m_qr_QuestInfo.GetInteger("cash_instant"), arrCallbacks);
        }
    }

    public void onclick_Cancel ()
    {
        List<mbox_Window_Confirm.OnEndDelegate> arrCallbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
        // Cancelling asks for confirmation first. Only the first callback sends the cancel
        // request, whose response hides the window and makes the user character unhappy.
        arrCallbacks.Add(delegate(){
            model_NormalQuest.CancelQuest (m_LinkedQuest, new model_NormalQuest.AcceptDelegate (response_CancelQuest));
        });
        arrCallbacks.Add (delegate(){
            return;
        });
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1900), arrCallbacks);
    }

    public void response_AcceptQuest ()
    {
        Hide ();
    }

    public void response_CancelQuest ()
    {
        Hide ();

        GameObject go_UserChar = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects", "Characters", "UserCharacter");
        UserCharacter userChar = go_UserChar.GetComponent<UserCharacter>();
        userChar.Unhappy();
    }

    public void response_CompleteQuest (bool arg_LevelUp)
    {
        // The sound plays and the window hides, which releases both queries; everything after this
        // reads only m_LinkedQuest.
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("9_FXS_ui_coin");
        Hide ();
        GameObject go_UI = GameObject.Find ("UI");

        string NovelTaleKey = DBHelper.QUEST.GetNovelTaleKeyByQuestUID (m_LinkedQuest.m_uid);
        // A null key means no closing dialog, so the character reacts and any level-up happens at
        // once. Otherwise the key holds three comma-separated integers that open the dialog; for
        // example "3,10,7" gives group 3, key 10 and uid 7.
        if (NovelTaleKey == null) {
            GameObject go_UserChar = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects", "Characters", "UserCharacter");
            UserCharacter userChar = go_UserChar.GetComponent<UserCharacter>();
            userChar.Happy();
            if ( arg_LevelUp )
                UserInfoManager.LevelUp () ;
        } else {
            string[] tmp = NovelTaleKey.Split (',');

            int group = int.Parse (tmp [0]);
            int key = int.Parse (tmp [1]);
            int uid = int.Parse (tmp [2]);

            rootview_Dialog rview_Dialog = ObjectFinder.Seek(go_UI, "rootview_Dialog").GetComponent<rootview_Dialog>();
            rview_Dialog.ShowDialog(group, key, true, null, uid);
            // While a dialog is open, the level-up waits for the dialog's m_OnEnd. That callback
            // is assigned after ShowDialog and replaces any earlier one.
            if ( arg_LevelUp )
                rview_Dialog.m_OnEnd = delegate() {
                    UserInfoManager.LevelUp () ;
                };
        }
    }

    void SetMandrakeNameAndMessage ()
    {
        GameObject go_Root_QuestList = ObjectFinder.Seek (this.gameObject, "Root", "view_QuestList");
        UISprite mand_Image = ObjectFinder.Seek (go_Root_QuestList, "[cha_image]", "spr_character").GetComponent<UISprite> ();

        // Set Image
        int mandrakeUid = m_qr_MandrakeInfo.GetInteger ("uid");
        // The portrait is chosen by the uid column of the mandrake row.
        m_ResourcePool.SetSprite (mand_Image, AssetResourcePool.AtlasType.MAND_FACE, mandrakeUid, false);
    }

    void SetQuestTitleAndMessage ()
    {
        m_lbl_QuestTitle.text = m_qr_QuestInfo.GetString ("title");
        m_lbl_QuestMessage.text = m_qr_QuestInfo.GetString ("message");
    }

    void SetQuestsState ()
    {
        GameObject go_Root_QuestList = ObjectFinder.Seek (this.gameObject, "Root", "view_QuestList");
        GameObject go_grid_Detail = ObjectFinder.Seek (go_Root_QuestList, "grid_DetailQuests");

        // There are four condition rows; row inx reads column condition_complete_(inx+1), so row 0
        // uses condition_complete_1.
        const int k_MaxConditionCount = 4;
        int finalQuestCount = 0;
        for (int inx = 0; inx < k_MaxConditionCount; inx++) {
            GameObject go_DetailQuest = ObjectFinder.Seek (go_grid_Detail, "DetailQuest_" + inx.ToString ());

            UISprite spr_Resource = ObjectFinder.Seek (go_DetailQuest, "spr_Resource").GetComponent<UISprite> ();
            GameObject spr_Completion = ObjectFinder.Seek (go_DetailQuest, "spr_fgtoggle_Completion");
            GameObject spr_Highlighter = ObjectFinder.Seek (go_DetailQuest, "spr_Highlighter");
            GameObject spr_Background = ObjectFinder.Seek (go_DetailQuest, "spr_Completion_BG");
            GameObject lbl_Description = ObjectFinder.Seek (go_DetailQuest, "lbl_Description");
            GameObject lbl_Completion = ObjectFinder.Seek (go_DetailQuest, "lbl_Completion");

            // A NULL column hides the row and leaves it out of finalQuestCount, which later sizes
            // the window.
            if (m_qr_QuestInfo.IsNULL ("condition_complete_" + (inx + 1))) {
                go_DetailQuest.SetActive (false);
            } else {
                finalQuestCount++;
                go_DetailQuest.SetActive (true);

                string condition = m_qr_QuestInfo.GetString ("condition_complete_" + (inx + 1));
                string inner_String = condition.Split ('(') [0];
                // The text between the first '(' and the last character is split on commas, and
                // the first token is split again the same way. For example X(Resource(12),5) gives
                // the tokens Resource(12) and 5, function name Resource and argument 12. X(Lv(),5)
                // gives an empty argument, which becomes -1 below.
                string insx = condition.Substring (condition.IndexOf ('(') + 1, condition.Length - condition.IndexOf ('(') - 2);
                string[] tokens = insx.Split (',');

                string functionName = tokens [0].Split ('(') [0];
                string insx2 = tokens [0].Substring (tokens [0].IndexOf ('(') + 1, tokens [0].Length - tokens [0].IndexOf ('(') - 2);
                string[] tokens2 = insx2.Split (',');

                DebugHelper.Log ("[Veltalor] Function name = {0}", functionName);

                // -1 marks a condition with no numeric first argument; SetQuestConditionSprite
                // receives it as the uid.
                int UID_or_Count = 0;
                if (string.IsNullOrEmpty (tokens2 [0])) {
                    UID_or_Count = -1;
                } else {
                    UID_or_Count = int.Parse (tokens2 [0]);
                }

                SetQuestConditionSprite (spr_Resource, UID_or_Count, functionName);

                // GetConditionDescription takes the one-based condition number, while the
                // QuestConditionValidator calls below take the zero-based row index.
                lbl_Description.GetComponent<UILabel> ().text = model_NormalQuest.GetConditionDescription (m_qr_QuestInfo, inx + 1);

                bool isCompleted = false;
                int leftValue = 0;
                int rightValue = QuestConditionValidator.GetRightValue (m_qr_QuestInfo, inx);

                // For a countable condition, a NEW quest always shows 0 and not completed. A
                // Conditionstate entry of -1 shows the row as finished, with the left value equal
                // to the target. Only otherwise is the validator asked; other conditions always
                // ask it.
                if (DBHelper.QUEST.IsCountableCondition (functionName)) {
                    if (m_LinkedQuest.m_State == QuestState.NEW) {
                        isCompleted = false;
                        leftValue = 0;
                    } else if (m_LinkedQuest.m_Conditionstate [inx] == -1) {
                        isCompleted = true;
                        leftValue = rightValue;
                    } else {
                        leftValue = QuestConditionValidator.GetLeftValue (m_qr_QuestInfo, inx);
                        isCompleted = QuestConditionValidator.CheckQuestCondition (m_qr_QuestInfo, inx);
                    }
                } else {
                    leftValue = QuestConditionValidator.GetLeftValue (m_qr_QuestInfo, inx);
                    isCompleted = QuestConditionValidator.CheckQuestCondition (m_qr_QuestInfo, inx);
                }

                // Completion drives all of the row's visuals together: check mark, highlight and
                // background sprite names, and a progress text such as 3/5 in white or a tinted
                // colour.
                spr_Completion.SetActive (isCompleted);
                spr_Highlighter.GetComponent<UISprite> ().spriteName = isCompleted ? "rect_03_01" : "rect_03_03";
                spr_Background.GetComponent<UISprite> ().spriteName = isCompleted ? "rect_05_00" : "rect_05_04";
                lbl_Completion.GetComponent<UILabel> ().text = string.Format ("{0}/{1}", leftValue, rightValue);
                lbl_Completion.GetComponent<UILabel> ().color = isCompleted ? Color.white : new Color (1f, 0.7019608f, 0.7019608f);
            }
        }

        // Sizing runs after the loop because it needs the count of visible rows; the scroll view
        // is then reset to its starting position.
        SetWindowSize (finalQuestCount);
        go_grid_Detail.GetComponent<UIScrollView> ().ResetPosition ();
    }

    void SetWindowSize (int arg_Count)
    {
        int offsetValue = 0;

        // Four rows use the full size; fewer rows remove 80 units per row below three, plus a
        // fixed 20. For example, 2 rows give 80*(3-2)+20 = 100: the frame heights become 480, 470
        // and 460, the reward board moves to y -16, the buttons to y -128 and Root to y -50. Three
        // rows give 20 and one row gives 180.
        if (arg_Count == 4) {
            offsetValue = 0;
        } else {
            offsetValue = ((80 * (3 - arg_Count)) + 20);
        }

        ObjectFinder.Seek (m_go_Frame, "frame_Normal").GetComponent<UISprite> ().height = (580 - offsetValue);
        ObjectFinder.Seek (m_go_Frame, "frame_Normal_2").GetComponent<UISprite> ().height = (570 - offsetValue);
        ObjectFinder.Seek (m_go_Frame, "frame_Normal_3").GetComponent<UISprite> ().height = (560 - offsetValue);

        m_go_RewardBoard.transform.localPosition = new Vector2 (0, -116 + offsetValue);
        m_go_btn_Cancel.transform.localPosition = new Vector2 (95f, -228 + offsetValue);
        m_go_btn_InstantWork.transform.localPosition = new Vector2 (-95f, -228 + offsetValue);
        m_go_btn_OK.transform.localPosition = new Vector2 (0, -228 + offsetValue);
        ObjectFinder.Seek (this.gameObject, "Root").transform.localPosition = new Vector2 (0, -1f * (float)offsetValue * 0.5f);
    }

    void SetRewards ()
    {
        m_lbl_reward_EXP.text = m_qr_QuestInfo.GetInteger ("reward_exp").ToString ();
        m_lbl_reward_Coin.text = m_qr_QuestInfo.GetInteger ("reward_coin").ToString ();
        m_lbl_reward_Desire.text = m_qr_QuestInfo.GetInteger ("reward_desirability").ToString ();

        // Desirability shows only when its reward is non-zero, and the item shows only when
        // reward_item is not NULL.
        bool isDesireVisible = (m_qr_QuestInfo.GetInteger ("reward_desirability") != 0);
        bool isHiddenItemVisible = false;

        if (!m_qr_QuestInfo.IsNULL ("reward_item")) {
            isHiddenItemVisible = true;
            string param = m_qr_QuestInfo.GetString ("reward_item");
            UISprite itemImage = ObjectFinder.Seek(m_go_view_RewardItem, "spr_item").GetComponent<UISprite>();
            UILabel itemCount = ObjectFinder.Seek(m_go_view_RewardItem, "lbl_value").GetComponent<UILabel>();
            // InventoryManager turns the reward_item text into storage slots; only the first slot
            // is shown, together with its count.
            VELROVIK.ShareDataFormat.UserStorageSlot userStorageSlot = InventoryManager.GetUserStorageSlotList(param)[0];

            AssetResourcePool pool = Undisposables.m_ResourcePool;
            pool.SetSprite(itemImage, userStorageSlot.StorageType, userStorageSlot.Id, false);
            itemCount.text = userStorageSlot.Count.ToString();
        }

        if (isDesireVisible) {
            UISprite targetMandi = ObjectFinder.Seek(m_go_view_Desire, "spr_item").GetComponent<UISprite>();
            // The desire reward shows the linked quest's mandrake face, taken from the Quest
            // object and not from the mandrake query.
            Undisposables.m_ResourcePool.SetSprite(targetMandi, AssetResourcePool.AtlasType.MAND_FACE, m_LinkedQuest.m_uid_Mandrake, false) ;
        }

        m_go_view_Desire.SetActive (isDesireVisible);
        m_go_view_RewardItem.SetActive (isHiddenItemVisible);

        float offset = 0;
        // The slots sit 110 apart. When exactly one of item or desire is shown, the row shifts by
        // 55 so the three visible views sit at -110, 0 and 110. For example, desire only gives
        // -55: coin -110, EXP 0, desire 110. Item only gives +55: item -110, coin 0, EXP 110.
        if ((isDesireVisible && isHiddenItemVisible) || (!isDesireVisible && !isHiddenItemVisible)) {
            offset = 0;
        } else if (isDesireVisible && !isHiddenItemVisible) {
            offset = -55f;
        } else if (!isDesireVisible && isHiddenItemVisible) {
            offset = 55f;
        }

        m_go_view_RewardItem.transform.localPosition = new Vector3 (-165f + offset, 0, 0);
        m_go_view_Coin.transform.localPosition = new Vector3 (-55f + offset, 0, 0);
        m_go_view_EXP.transform.localPosition = new Vector3 (55f + offset, 0, 0);
        m_go_view_Desire.transform.localPosition = new Vector3 (165f + offset, 0, 0);
    }

    void SetButtonState ()
    {
        // Quests missing from the running list are offered for acceptance; running quests show
        // either completion or progress controls.
        if (model_NormalQuest.IsItRunningQuest (m_LinkedQuest.m_uid)) {
            Quest quest = model_NormalQuest.prop_list_Quest.Find ( x => x.m_uid == m_LinkedQuest.m_uid) ;
            // CHECK is rewritten to DONE on the shared list entry itself, not just in this window.
            if (quest.m_State == QuestState.DONE || quest.m_State == QuestState.CHECK) {
                quest.m_State = QuestState.DONE;

                m_qstate_btn_OK = QuestState.DONE;
                m_go_btn_OK.SetActive (true);
                // The OK label is set to its completion text, and OK is the only button left
                // visible.
                ObjectFinder.Seek (m_go_btn_OK, "lbl_Normal").GetComponent<UILabel> ().text = "완료";
                m_go_btn_Cancel.SetActive (false);
                m_go_btn_InstantWork.SetActive (false);
            } else {
                m_qstate_btn_OK = QuestState.PROGRESSING;
                m_go_btn_OK.SetActive (false);

                // Forced quests show no cancel button. Instant completion appears only when the
                // quest allows cash completion, with its price shown in the label.
                if (quest.m_Type == QuestType.FORCED) {
                    m_go_btn_Cancel.SetActive (false);
                } else {
                    m_go_btn_Cancel.SetActive (true);
                }

                m_go_btn_InstantWork.SetActive (quest.m_CanCompleteWithCash);
                ObjectFinder.Seek (m_go_btn_InstantWork, "lbl_Cash").GetComponent<UILabel> ().text = quest.m_InstantCash.ToString ();
            }
        } else {
            m_qstate_btn_OK = QuestState.NEW;
            m_go_btn_OK.SetActive (true);
            // The OK label is set to its accept text; the other two buttons stay hidden until the
            // quest is running.
            ObjectFinder.Seek (m_go_btn_OK, "lbl_Normal").GetComponent<UILabel> ().text = "수락";
            m_go_btn_InstantWork.SetActive (false);
            m_go_btn_Cancel.SetActive (false);
        }
    }

    void SetQuestConditionSprite (UISprite arg_Target, int arg_Uid, string arg_FunctionName)
    {
        // Restores the atlas captured at Initialize first, so the icon names set below are looked
        // up there rather than in an atlas a previous Resource row may have left.
        arg_Target.atlas = m_OriginAtlasBackup;

        switch (arg_FunctionName)
        {
            // Lv, Coin, SuddenTalk and any unlisted name leave the sprite name unchanged; only
            // Resource uses arg_Uid, as a resource id.
            case "Lv":									break ;
            case "Coin":									break ;
            case "SpecificHouseHave":
            case "HouseLevelOnMap":
            case "HouseOnMapCount":
            case "HouseHaveCount":						arg_Target.spriteName = "icon_group_house" ;	break; 
            case "Resource":								m_ResourcePool.SetSprite (arg_Target, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, false);	break;
            case "SuddenTalk":							break ;
            case "DecoOnMapCount"  :
            case "SpecificDecoOnMapCount": 				arg_Target.spriteName = "icon_group_deco";	break;
            case "TileOnMapCount"  :
            case "SpecificTileSetOnMapCount":			arg_Target.spriteName = "icon_tile";	break;
            case "SpecificMandTreasure" :
            case "SpecificMandAnyTreasure":				arg_Target.spriteName = "icon_group_tamhum"; break;
            case "SpecificEcoPoint":						arg_Target.spriteName = "UI_icon_eco_0"; break;
            case "EcoPoint":								arg_Target.spriteName = "UI_icon_eco_0"; break;
            case "SpecificFactoryHave":
            case "FactoryHaveCount":						arg_Target.spriteName = "icon_group_factory";	break;
            case "TownHallLv":							arg_Target.spriteName = "icon_group_townhall";	break;
            case "SpecificBasicFactoryLv":				arg_Target.spriteName = "icon_upgrade";	break;
            case "MerchantWandererHouseLv":				arg_Target.spriteName = "icon_upgrade";	break;
        }
    }
}
