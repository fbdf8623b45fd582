/*
 * Keeps a strip of up to four quest icons in step with model_NormalQuest.prop_list_Quest and opens
 * the quest detail window. Refresh hides every icon, then fills icon i from list entry i and
 * caches that quest in m_Quests[i] so a click can map back to it. It may then call ShowForcedQuest
 * to open a forced quest automatically. ShowSelectedQuest first accepts a new forced quest and, in
 * the acceptance callback, shows its opening dialog or the rootview_quest_Center window; any other
 * quest opens that window directly.
 */
using UnityEngine;

public class rootview_quest_LeftSide : View
{
    protected AssetResourcePool m_ResourcePool = null;

    protected GameObject m_rootview_quest_Center = null;
    protected GameObject m_view_QuestIcons = null;
    /// <summary>
    /// Quest for each icon slot, indexed like the icon children; Refresh fills it and
    /// ShowSelectedQuest reads it.
    /// </summary>
    protected Quest[] m_Quests = null;

    public rootview_quest_LeftSide()
        : base()
    {
    }

    public override void Initialize(bool arg_ApplySub)
    {
        base.Initialize(arg_ApplySub);

        m_ResourcePool = Undisposables.m_ResourcePool;
        m_rootview_quest_Center = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_quest_Center");
        m_view_QuestIcons = ObjectFinder.Seek(this.gameObject, "view_QuestIcons");
        // Four slots, matching the fixed maximum shown by SetQuestCount.
        m_Quests = new Quest[4];
        HideAllQuestIcons();
    }

    public override void Show(params object[] arg_Params)
    {
        this.gameObject.SetActive(true);
    }

    public override void Hide() { this.gameObject.SetActive(false); }

    //-------------------------------------------------------------------------------------------
    public void Refresh(bool arg_ShowForcedQuest = true)
    {
        HideAllQuestIcons();
        // The quest list must hold no more entries than m_Quests or the icon children; entry inx
        // always goes to child inx.
        SetQuestCount(model_NormalQuest.prop_list_Quest.Count);

        for (int inx = 0; inx < model_NormalQuest.prop_list_Quest.Count; ++inx)
        {
            GameObject go_Icon = m_view_QuestIcons.transform.GetChild(inx).gameObject;
            Quest model_quest = model_NormalQuest.prop_list_Quest[inx];

            m_Quests[inx] = model_quest;

            SetMandrakeImage(go_Icon, model_quest);
            SetQuestType(go_Icon, model_quest);
            // SetQuestProgress runs after SetQuestType because a finished quest overrides the
            // gauge and badge sprites that SetQuestType chose.
            SetQuestProgress(go_Icon, model_quest);

            if (go_Icon.activeInHierarchy == false)
            {
                go_Icon.SetActive(true);
            }
        }
        // Sort
        m_view_QuestIcons.GetComponent<UIGrid>().Reposition();

        if (arg_ShowForcedQuest == true)
        {
            ShowForcedQuest();
        }
    }

    public void ShowForcedQuest()
    {
        // Nothing opens automatically while another window is up.
        if (model_NormalQuest.prop_list_Quest == null || ESCWindowCloser.NothingPopedUp() == false)
        {
            return;
        }

        // A forced NEW quest takes priority. Only when none exists is the first forced CHECK quest
        // promoted to DONE and shown. At most one quest opens per call.
        for (int inx = 0; inx < model_NormalQuest.prop_list_Quest.Count; ++inx)
        {
            Quest model_quest = model_NormalQuest.prop_list_Quest[inx];
            if (model_quest.m_Type == QuestType.FORCED && model_quest.m_State == QuestState.NEW)
            {
                ShowSelectedQuest(inx);
                return;
            }
        }
        for (int inx = 0; inx < model_NormalQuest.prop_list_Quest.Count; ++inx)
        {
            Quest model_quest = model_NormalQuest.prop_list_Quest[inx];
            if (model_quest.m_Type == QuestType.FORCED && model_quest.m_State == QuestState.CHECK)
            {
                model_quest.m_State = QuestState.DONE;
                ShowSelectedQuest(inx);
                return;
            }
        }
    }

    public void onclick_ShowSelectedQuest(string arg_IconName)
    {
        int index = GetQuestIconIndex(arg_IconName);
        ShowSelectedQuest(index);
    }

    public void ShowSelectedQuest(int arg_Index)
    {
        GameObject go_UI = GameObject.Find("UI");

        // arg_Index must name a slot that Refresh filled.
        Quest quest_Linked = m_Quests[arg_Index];

        string NovelHeadKey = DBHelper.QUEST.GetNovelHeadKeyByQuestUID(quest_Linked.m_uid);

        // A new forced quest is accepted before anything is shown. The head key, when present,
        // holds three comma-separated integers passed to the dialog with the quest; for example
        // "2,4,9" gives group 2, key 4 and uid 9.
        if (quest_Linked.m_Type == QuestType.FORCED && quest_Linked.m_State == QuestState.NEW)
        {
            if (NovelHeadKey != null)
            {
                string[] tmp = NovelHeadKey.Split(',');

                int group = int.Parse(tmp[0]);
                int key = int.Parse(tmp[1]);
                int uid = int.Parse(tmp[2]);

                model_NormalQuest.AcceptQuest(quest_Linked, delegate()
                {
                    DebugHelper.Log("[Veltalor] HeadKey : {0}", NovelHeadKey);
                    ObjectFinder.Seek(go_UI, "rootview_Dialog").GetComponent<rootview_Dialog>().ShowDialog(group, key, true, quest_Linked, uid);
                });
            }
            else
            {
                model_NormalQuest.AcceptQuest(quest_Linked, delegate()
                {
                    GameObject go_GUI_Quests = ObjectFinder.Seek(go_UI, "rootview_quest_Center");
                    go_GUI_Quests.GetComponent<rootview_quest_Center>().Show(quest_Linked);
                });
            }
        }
        else
        {
            GameObject go_GUI_Quests = ObjectFinder.Seek(go_UI, "rootview_quest_Center");
            go_GUI_Quests.GetComponent<rootview_quest_Center>().Show(quest_Linked);
        }
    }

    void HideAllQuestIcons()
    {
        for (int inx = 0; inx < m_view_QuestIcons.transform.childCount; ++inx)
        {
            m_view_QuestIcons.transform.GetChild(inx).gameObject.SetActive(false);
            // Each hidden slot's portrait is marked disposable; SetMandrakeImage clears that mark
            // for slots in use.
            UISprite spr_Mandrake = ObjectFinder.Seek(m_view_QuestIcons.transform.GetChild(inx).gameObject, "spr_MandrakeIcon").GetComponent<UISprite>();
            m_ResourcePool.SetSpriteDisposable(spr_Mandrake, true);
        }
    }

    int GetQuestIconIndex(string arg_IconName)
    {
        string[] token = arg_IconName.Split('_');
        // The number after the last underscore is the slot, so QuestIcon_3 gives 3; a name that
        // does not end in an integer makes int.Parse throw.
        return int.Parse(token[token.Length - 1]);
    }

    void SetQuestCount(int arg_Count)
    {
        UILabel count = ObjectFinder.Seek(this.gameObject, "view_QuestNum", "lbl_value").GetComponent<UILabel>();
        // The maximum shown is fixed at 4, the size of m_Quests.
        count.text = string.Format("{0}/{1}", arg_Count, 4);
    }

    void SetMandrakeImage(GameObject arg_Icon, Quest arg_Quest)
    {
        UISprite spr_Mand = ObjectFinder.Seek(arg_Icon, "spr_MandrakeIcon").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(spr_Mand, AssetResourcePool.AtlasType.MAND_FACE, arg_Quest.m_uid_Mandrake, false);
        m_ResourcePool.SetSpriteDisposable(spr_Mand, false);
    }

    void SetQuestType(GameObject arg_Icon, Quest arg_Quest)
    {
        UISprite spr_Guage = ObjectFinder.Seek(arg_Icon, "guage_Quest").GetComponent<UISprite>();
        UISprite spr_Badge = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

        if (arg_Quest.m_Type == QuestType.FORCED)
        {
            spr_Guage.spriteName = "pb_bar_01_00";
            spr_Badge.spriteName = "icon_talkbox_05_01";
        }
        else
        {
            spr_Guage.spriteName = "pb_bar_01_01";
            spr_Badge.spriteName = "icon_talkbox_05_00";
        }
    }

    void SetQuestState(GameObject arg_Icon, Quest arg_Quest)
    {
        UISprite spr_Icon = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

        // NONE hides the badge; CHECK and DONE share one sprite; NEW has its own; PROGRESSING
        // picks a sprite by whether the type is NORMAL.
        switch (arg_Quest.m_State)
        {
            case QuestState.NONE:
                spr_Icon.gameObject.SetActive(false);
                break;
            case QuestState.CHECK:
            case QuestState.DONE:
                spr_Icon.gameObject.SetActive(true);
                spr_Icon.spriteName = "Completed";
                break;
            case QuestState.NEW:
                spr_Icon.gameObject.SetActive(true);
                spr_Icon.spriteName = "New";
                break;
            case QuestState.PROGRESSING:
                spr_Icon.gameObject.SetActive(true);
                if (arg_Quest.m_Type == QuestType.NORMAL)
                {
                    spr_Icon.spriteName = "prg_Normal";
                }
                else
                {
                    spr_Icon.spriteName = "prg_Forced";
                }
                break;
        }
    }

    void SetQuestProgress(GameObject arg_Icon, Quest arg_Quest)
    {
        UISprite spr_Guage = ObjectFinder.Seek(arg_Icon, "guage_Quest").GetComponent<UISprite>();
        UISprite spr_Icon = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

        // The completion value is used as a 0 to 1 fill fraction; only an exact 1f switches to the
        // finished gauge and badge sprites.
        spr_Guage.fillAmount = arg_Quest.m_PercentageOfQuestCompletion;
        if (arg_Quest.m_PercentageOfQuestCompletion == 1f)
        {
            spr_Guage.spriteName = "pb_bar_01_02";
            spr_Icon.spriteName = "icon_talkbox_05_02";
        }
    }
}
