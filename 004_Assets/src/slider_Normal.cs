/*
 * Pairs a stepped slider_ThumbText child with add and remove buttons to pick a whole count. Each
 * change is reported through the callbacks given to Initialize.
 */
using UnityEngine;

public class slider_Normal : MonoBehaviour
{
    public delegate void delegate_Response(slider_Normal arg_Slider);

    private int m_MaxValue;
    private int m_CurrentValue;
    private int m_Index;
    private float m_ValueBetween;

    private slider_ThumbText m_Slider;

    private delegate_Response m_delegate_Add;
    private delegate_Response m_delegate_Remove;
    private delegate_Response m_delegate_Slide;

    public slider_Normal()
    {

    }

    public int prop_CurrentValue
    {
        get { return m_Index; }
    }

    // Use this for initialization
    void Awake()
    {
        m_Slider = ObjectFinder.Seek(this.gameObject, "slider_ThumbText").GetComponent<slider_ThumbText>();
    }

    void Start()
    {

    }

    public void Initialize(int arg_MaxValue, delegate_Response arg_response_Add, delegate_Response arg_response_Remove, delegate_Response arg_response_Slide)
    {
        m_MaxValue = arg_MaxValue;

        m_delegate_Add = arg_response_Add;
        m_delegate_Remove = arg_response_Remove;
        m_delegate_Slide = arg_response_Slide;

        Reset();
    }

    public void SetMaxValue(int arg_MaxValue)
    {
        m_MaxValue = arg_MaxValue;
        Reset();
    }

    /// <summary>
    /// Sets index 0 and the slider to 0, with one step of 1 / (max - 1); max 5 gives 0.25. A max of
    /// 1 puts the slider at 1 with no step.
    /// </summary>
    public void Reset()
    {
        m_Index = 0;

        if (m_MaxValue == 1)
        {
            m_ValueBetween = 0;
            m_Slider.prop_Value = 1;
        }
        else
        {
            m_ValueBetween = 1f / (m_MaxValue - 1);
            m_Slider.prop_Value = m_ValueBetween * m_Index;
        }
        
        m_Slider.SetStep(m_MaxValue);
    }

    /// <summary>
    /// Clamps the index to 1..m_MaxValue, moves the slider one step and shows the clamped index on
    /// the label.
    /// </summary>
    public void onclick_Add()
    {
        ++m_Index;
        m_Index = Mathf.Clamp(m_Index, 1, m_MaxValue);
        m_Slider.prop_Value += m_ValueBetween;
        m_Slider.prop_Text = m_Index.ToString();

        if (m_delegate_Add != null)
            m_delegate_Add(this);
    }

    public void onclick_Remove()
    {
        --m_Index;
        m_Index = Mathf.Clamp(m_Index, 1, m_MaxValue);
        m_Slider.prop_Value -= m_ValueBetween;
        m_Slider.prop_Text = m_Index.ToString();

        if (m_delegate_Remove != null)
            m_delegate_Remove(this);
    }

    /// <summary>
    /// Maps slider position back to a 1-based index. With max 5, value 0.5 gives round(2) + 1 = 3,
    /// and value 0 gives 1.
    /// </summary>
    public void onslide_ValueChanged()
    {
        m_Index = (int)(Mathf.Round(m_Slider.prop_Value * (m_MaxValue - 1)) + 1);
        m_Slider.prop_Text = m_Index.ToString();

        if (m_delegate_Slide != null)
            m_delegate_Slide(this);
    }

}
