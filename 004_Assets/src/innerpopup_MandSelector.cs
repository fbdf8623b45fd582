/*
 * Lets the player pick which mandrakes go to a treasure point. Show copies the point's current
 * picks into a working list, gathers the eligible mandrakes and feeds them to a wrapping scroll
 * list, five per row. Unit clicks toggle picks in the working list, up to the point's needed
 * count. Onclick_Select writes the picks back into the point and refreshes the parent progress
 * view, while Onclick_Close drops them. Show initializes on first use, so Initialize need not be
 * called beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

using VELROVIK;
using ShareLogic;


public class innerpopup_MandSelector : MonoBehaviour
{
    bool                    m_Initialized           = false;
    view_TreasureProgress   m_Progress;

    List<MandrakeInfo>      m_list_AvailableMand;
    List<MandrakeInfo>      m_list_SelectedMand;
    TreasureInfo            m_SelectedPoint;

    GameObject              m_ScrollView;

    GameObject              m_List;
    UILabel                 m_CountLabel;
    int                     m_Count;

    public innerpopup_MandSelector()
    { 
    
    }

    public void Initialize()
    {
        m_Initialized       = true;
        // Requires the parent object to carry a view_TreasureProgress, which Onclick_Select
        // refreshes.
        m_Progress          = this.transform.parent.GetComponent<view_TreasureProgress>();

        m_ScrollView        = ObjectFinder.Seek(this.gameObject, "[window]", "scrview");
        m_List              = ObjectFinder.Seek(m_ScrollView, "view_List");
        m_CountLabel        = ObjectFinder.Seek(this.gameObject, "[window]", "[selected_num]", "lbl_value").GetComponent<UILabel>();
    }

    public void Show(TreasureInfo arg_Info)
    {
        ESCWindowCloser.Register(this.gameObject, Onclick_Close);

        m_SelectedPoint = arg_Info;

        if (!m_Initialized)
        {
            Initialize();
        }

        this.gameObject.SetActive(true);

        if (m_list_AvailableMand == null)
        {
            m_list_AvailableMand = new List<MandrakeInfo>();
        }
        else
        {
            m_list_AvailableMand.Clear();
        }

        if (m_list_SelectedMand == null)
        {
            m_list_SelectedMand = new List<MandrakeInfo>();
        }
        else
        {
            m_list_SelectedMand.Clear();
        }
        foreach (var mand in m_SelectedPoint.m_MandArray)
        {
            m_list_SelectedMand.Add(mand);
        }


        // A mandrake is offered only if it is enabled and either already assigned to this point or
        // not treasure hunting, so mandrakes busy at other points are left out.
        foreach (var mand in MandrakeManager.m_list_MandInfo)
        {
            if (mand.m_Enabled == true)
            {
                if (m_list_SelectedMand.Contains(mand) || !mand.m_TreasureHunting)
                {
                    m_list_AvailableMand.Add(mand);
                }
            }
        }



        // Rows of five, rounded up: 12 mandrakes give 3 rows. Only the first four row objects are
        // toggled here.
        m_Count             = (int)Mathf.Ceil((float)m_list_AvailableMand.Count / 5);
        for (int i = 0; i < 4; ++i)
        { 
            m_List.transform.GetChild(i).gameObject.SetActive(i < m_Count);
        }

        // UpdateCell negates the real index to get a row number. Setting minIndex to 1 - m_Count
        // allows rows 0 to m_Count - 1.
        m_List.GetComponent<UIWrapContent>().minIndex   = 1 - m_Count;
        m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;
        m_List.GetComponent<UIWrapContent>().SortAlphabetically();

        Refresh();
    }

    public void Refresh()
    {
        m_ScrollView.GetComponent<UIScrollView>().ResetPosition();

        m_CountLabel.text   = string.Format("{0}/{1}", m_list_SelectedMand.Count, m_SelectedPoint.m_MandNeedCount);
    }

    public void Onclick_Close()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Onclick_Close));
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the point's assignments with the working list; this is the only place the working
    /// list is written back.
    /// </summary>
    public void Onclick_Select()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Onclick_Close));

        m_SelectedPoint.m_MandArray.Clear();
        foreach (var mand in m_list_SelectedMand)
        {
            m_SelectedPoint.m_MandArray.Add(mand);
        }

        this.gameObject.SetActive(false);
        m_Progress.Refresh();
    }


    /// <summary>
    /// Deselecting is always allowed. Selecting is refused once the working list holds
    /// m_MandNeedCount entries, and the cell is then kept unselected.
    /// </summary>
    public void Onclick_Unit(GameObject arg_Unit)
    {
        view_MandSelectorUnit unit = arg_Unit.GetComponent<view_MandSelectorUnit>();

        if (unit.m_Selected)
        {    // 선택되어 있다면.
            m_list_SelectedMand.Remove(unit.prop_Info);
            arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(false);
        }
        else
        { 
            if (m_list_SelectedMand.Count < m_SelectedPoint.m_MandNeedCount)
            {
                m_list_SelectedMand.Add(unit.prop_Info);
                arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(true);
            }
            else
            {
                // 선택 불가.
                arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(false);
            }
        }

        Refresh();
    }

    /// <summary>
    /// Fills a row's five cells from the available list, where row = -arg_RealIndex and item = row
    /// * 5 + i. With 12 mandrakes, real index -2 is row 2: items 10 and 11 show and the last three
    /// cells hide.
    /// </summary>
    public void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
    {
        if (-arg_RealIndex < 0 || -arg_RealIndex >= m_Count)   return; 

        for (int i = 0 ; i < 5 ; ++i)
        {
            view_MandSelectorUnit cell = arg_Sender.transform.GetChild(i).gameObject.GetComponent<view_MandSelectorUnit>();

            if ((-arg_RealIndex) * 5 + i >= m_list_AvailableMand.Count)
            {
                cell.gameObject.SetActive(false);
            }
            else
            {
                cell.gameObject.SetActive(true);

                MandrakeInfo info = m_list_AvailableMand[(-arg_RealIndex) * 5 + i];

                cell.SetSelected(m_list_SelectedMand.Contains(info));

                cell.prop_Info = info;
            }           
        }
    }
}
