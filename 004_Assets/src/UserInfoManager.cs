/*
 * Keeps the player's profile, level and currencies in static fields shared by the whole game, with
 * no instance state. Changing prop_Level re-reads the local database to reveal opening buttons on
 * basic factories and to refresh m_MaxExp, while the coin and cash helpers change balances and
 * then redraw the user-info panel found by name under the UI object. LevelUp reads the rewards for
 * the level already stored and chains reward boxes, coin first and then cash, before telling the
 * enabled-contents view about the new level. Initialize fills the skin and personality arrays from
 * the AvatarCombination table, so those arrays are null until it runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK;

//=================================================================
// 유저정보 분류
// 1. 로그인 정보                  : m_UserKey, m_SNSType
// 2. 오너와 매니저가 알아야할 정보 : m_Gender
// 3. 기본 정보                    : Level~
//=================================================================

public class UserInfoManager
{
    //==============================================================
    // S:MemoryOnly int, float, string, bool, long
    //--------------------------------------------------------------
    // 오너와 매니저가 알아야할 정보
    public static bool m_Notice = false;
    public static string m_IOSreview = string.Empty;
    public static int m_ReviewNum = 0;
    public static string m_NickName = string.Empty;
    public static string m_TownName = string.Empty;
    public static string m_Gender = string.Empty;
    public static string m_Introduce = string.Empty;
    public static long m_UserNominationKey = 0;
    /// <summary>
    /// Level and experience are private, so outside code goes through prop_Level and prop_Exp, and
    /// only the level setter has side effects.
    /// </summary>
    static int m_Level = 1;
    static int m_Exp = 0;
    public static int m_MaxExp = 0;
    /// <summary>
    /// Writes through prop_Picker redraw the user-info panel, but direct writes to this public
    /// field do not.
    /// </summary>
    public static int m_Picker = 15;
    public static int m_Cash = 100;
    public static int m_Coin = 1000;
    public static long m_UserKey = 0;
    public static string m_SNSType = "Guest";

    public static bool m_AgreeTerms = false;    // 약관동의
    public static int m_AgreeNum = 1000;        // 동의 숫자 : 기본 1천명으로 시작
    public static Texture2D m_Portrait = null;

    // 만수르스킨 리스트
    public static List<HouseInfo> m_MandList = new List<HouseInfo>();

    // 새로운 2016~2017 만수르리스트
    public static List<HouseInfo> m_NewMandList = new List<HouseInfo>();
    
    public enum UserInfoType
    {
        COIN,
        CASH
    }

    /// <summary>
    /// Filled by Initialize from comma-separated lists in AvatarCombination and null until then.
    /// </summary>
    public static int[] m_SkinHairNumberArray;
    public static int[] m_SkinFaceNumberArray;
    public static int[] m_SkinDressNumberArray;
    public static CharacterIdentity m_CharacterIdentity;
    public static string[] m_PersonalityArray;

    //==============================================================
    #region - Property -
    public static int prop_Level
    {
        get 
        {
            return m_Level;
        }
        set
        {
            // The field is stored before the database work, so the comparisons below already use
            // the new level.
            m_Level = value;

            // Factory 4's level-1 condition text is parsed from its fifth character on, so the
            // text must end in an integer or int.Parse throws.
            SQLiteQuery condition_query
                = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", "basic_factory_id='4' and lv='1'", false, "condition");
            condition_query.Step();
            // The factory scan runs only while the new level is at most factory 4's level-1
            // requirement; above it, only m_MaxExp is refreshed.
            if (int.Parse(condition_query.GetString("condition").Substring(4)) >= m_Level)
            {
                GameObject jobs = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories");
                BasicFactory[] jobs_comps = jobs.transform.GetComponentsInChildren<BasicFactory>();
                // Array index i is paired with basic_factory_id i+1 and the child
                // BasicFactory_{i+1}, so this relies on GetComponentsInChildren returning the
                // factories in id order.
                for (int i = 0; i < jobs_comps.Length; i++)
                {
                    condition_query
                        = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", string.Format("basic_factory_id='{0}' and lv='1'", i + 1), false, "condition");
                    condition_query.Step();
                    // A factory gets its open button when its level-1 requirement is met and it is
                    // not yet open; already-open factories are left alone.
                    if (int.Parse(condition_query.GetString("condition").Substring(4)) <= m_Level
                        && jobs_comps[i].GetComponent<BasicFactory>().m_FactoryOpen == false)
                    {
                        ObjectFinder.Seek(jobs, string.Format("BasicFactory_{0}", i + 1), "Btn_Open").SetActive(true);
                    }
                }
            }

            // 유저 최대 경험치 정보 갱신
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level=" + (m_Level + 1), false, "exp");
            if (query.Step())
            {
                m_MaxExp = query.GetInteger("exp");
                query.Release();
            }
            condition_query.Release();
        }
    }
    public static int prop_Coin
    {
        get
        {
            return m_Coin;
        }

        set
        {
            m_Coin = value;
        }

    }
    public static int prop_Cash
    {
        get 
        {
            return m_Cash;
        }
        set
        {
            m_Cash = value;
        }
    }
    public static int prop_Exp
    {
        get
        {
            return m_Exp;
        }
        set
        {
            m_Exp = value;
        }
    }
    public static int prop_Picker
    {
        get
        {
            return m_Picker;
        }
        set
        {
            m_Picker = value;
            // Only this setter redraws the panel; the coin, cash, exp and portrait setters just
            // store the value.
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
        }
    }
    public static Texture2D prop_Portrait
    {
        get
        {
            return m_Portrait;
        }
        set
        {
            m_Portrait = value;
        }
    }
    #endregion

    //--------------------------------------------------------------

    //==============================================================
    #region - Behaviour -
    // 유저정보 설정
    public static void Initialize()
    {
        // Each skin row holds a comma-separated list, so "3,7,12" becomes {3, 7, 12}; an empty
        // entry or a non-number makes int.Parse throw.
        SQLiteQuery combination_query =
        LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='hair'", false, "value");
        combination_query.Step();
        string[] hair_number_array = combination_query.GetString("value").Split(',');
        m_SkinHairNumberArray = Array.ConvertAll<string, int>(hair_number_array, int.Parse);

        combination_query =
        LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='face'", false, "value");
        combination_query.Step();
        string[] face_number_array = combination_query.GetString("value").Split(',');
        m_SkinFaceNumberArray = Array.ConvertAll<string, int>(face_number_array, int.Parse);

        combination_query =
        LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='dress'", false, "value");
        combination_query.Step();
        string[] dress_number_array = combination_query.GetString("value").Split(',');
        m_SkinDressNumberArray = Array.ConvertAll<string, int>(dress_number_array, int.Parse);

        // The personality rows are counted first so the array can be sized before they are walked.
        combination_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'personality'", false, "count(type) count");
        combination_query.Step();

        int count = combination_query.GetInteger("count");

        m_PersonalityArray = new string[count];

        combination_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'personality'", false, "*");

        int i = 0;
        // Only the row count matters: entry i gets text id 1217 + i, so the first row gets 1217
        // and the third gets 1219, and the row's own columns are never read.
        while (combination_query.Step())
        {
            m_PersonalityArray[i] = TextConvertor.Load(1217 + i);
            i++;
        }
        combination_query.Release();
    }

    /// <summary>
    /// Redraws both the user-info panel and the cash shop's star and coin display, so both objects
    /// must exist under UI.
    /// </summary>
    public static void Refresh()
    {
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>().RefreshStarCoin();
    }

    // 가방 흔들기
    public static void WiggleBagUI()
    {
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().WiggleBagUI();
    }

    // 유저 보유량 증가
    public static void AddCoin(int arg_Coin)
    {
        // There is no bounds check: a negative argument lowers the balance, and int overflow wraps
        // silently in the default unchecked context.
        m_Coin += arg_Coin;
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
    }
    // 유저 보유량 증가
    public static void AddCash(int arg_Cash)
    {
        m_Cash += arg_Cash;
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
    }
    // 유저 보유량 감소
    public static bool UseCoin(int arg_Coin)
    {
        // A shortfall returns false with the balance unchanged and no redraw; spending exactly the
        // balance is allowed, so 100 from 100 leaves 0 and returns true.
        if (m_Coin < arg_Coin)
            return false;
        m_Coin -= arg_Coin;
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
        return true;
    }
    public static bool UseCash(int arg_Cash)
    {
        if (m_Cash < arg_Cash)
            return false;

        m_Cash -= arg_Cash;
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();
        return true;
    }

    // Key-Value 쌍
    public static bool CheckCondition(UserInfoType arg_Type, object arg_Condition)
    {
        // arg_Condition must be a boxed int, since the unboxing casts throw InvalidCastException
        // for any other type; a type other than COIN or CASH yields false.
        switch (arg_Type)
        {
            case UserInfoType.COIN:
                if (m_Coin >= (int)arg_Condition)
                    return true;
                break;
            case UserInfoType.CASH:
                if (m_Cash >= (int)arg_Condition)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Rewards are read for the level currently stored, so prop_Level must already hold the new
    /// level when this is called.
    /// </summary>
    public static void LevelUp()
    {
        ESCWindowCloser.Clear();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("8_FXS_ui_levelup");
		VFXManager.PlayFXUI(VFXType.USER_LEVELUP, Vector2.zero, "none");

        SQLiteQuery reward_query 
            = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level = " + prop_Level, false, "level_up_reward_coin", "level_up_reward_cash");
        reward_query.Step();
        int coin_reward = reward_query.GetInteger("level_up_reward_coin");
        int cash_reward = reward_query.GetInteger("level_up_reward_cash");
        reward_query.Release();


        // With a coin reward, the cash box or the content update waits for the coin box's
        // delegate; with neither reward, no box is shown and UserLevelUp is not called.
        if (coin_reward > 0)
        {
            mbox_Reward reward_box = MessageBoxManager.ShowRewardBox();
            // Currency id 1 is used for coin and 2 for cash, matching the sprites VFXManager picks
            // for its coin and cash collect animations.
            reward_box.SetReward(RewardTypes.CURRENCY, 1, coin_reward);
            // Text 26 is a format string that is filled with the level number.
            reward_box.SetTitle( string.Format(TextConvertor.Load(26), m_Level), m_NickName, true);
            reward_box.SetContents(TextConvertor.Load(25), TextConvertor.Load(27));

            reward_box.SetDelegate(
                delegate()
                {
                    if (cash_reward > 0)
                    {
                        RewardCash(cash_reward);
                    }
                    else
                    {
                        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_EnabledContents").GetComponent<rootview_EnabledContents>().UserLevelUp(prop_Level);
                    }
                }
            );
        }
        else if (cash_reward > 0)
        {
            RewardCash(cash_reward);
        }
    }

    public static bool CheckCurrencyEnough(CostType arg_Type, int arg_Cost)
    {
        // Any CostType other than CASH is checked against coins.
        if (arg_Type == CostType.CASH ? m_Cash < arg_Cost : m_Coin < arg_Cost)
        {
            // The first delegate opens the cash shop on the tab for the missing currency, and the
            // second does nothing.
            List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
            delegates.Add(
                delegate 
                {
                    rootview_Cashshop cashshop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
                    cashshop.ChangeTab(arg_Type == CostType.CASH ? CashCategory.STAR : CashCategory.COIN, 0);
                    cashshop.Show();
                }
            );
            delegates.Add(
                delegate
                {
                }
            );
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM,
                                             arg_Type == CostType.CASH ? TextConvertor.Load(38) : TextConvertor.Load(24),
                                             delegates);
            // Returns false right after showing the box, without waiting for the player's choice.
            return false;
        }
        return true;
    }

    /// <summary>
    /// This is the last step of the level-up chain, and its delegate reports the new level to the
    /// enabled-contents view once the cash box ends.
    /// </summary>
    static void RewardCash(int arg_Cash)
    {
        mbox_Reward reward_box_cash = MessageBoxManager.ShowRewardBox();
        reward_box_cash.SetReward(RewardTypes.CURRENCY, 2, arg_Cash);
        reward_box_cash.SetTitle(string.Format(TextConvertor.Load(26), m_Level), m_NickName, true);
        reward_box_cash.SetContents(TextConvertor.Load(25), TextConvertor.Load(27));

        reward_box_cash.SetDelegate(
            delegate()
            {
                ObjectFinder.Seek(GameObject.Find("UI"), "rootview_EnabledContents").GetComponent<rootview_EnabledContents>().UserLevelUp(prop_Level);
            }
        );
    }
    //--------------------------------------------------------------
}
#endregion
