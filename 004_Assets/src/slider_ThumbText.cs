/*
 * Sets the value, step count and thumb label of the UISlider on the same GameObject. Reading
 * prop_Value returns the slider's live value rather than the last one written.
 */
using UnityEngine;

public class slider_ThumbText : MonoBehaviour
{
    string m_Text;
    float m_Value;

    public slider_ThumbText()
    {

    }

    public string prop_Text
    {
        get { return m_Text; }
        set { m_Text = value; SetText(m_Text); }
    }

    public float prop_Value
    {
        get { return GetComponent<UISlider>().value; }
        set { m_Value = value; SetValue(m_Value); }
    }

    public void SetStep(int arg_Step)
    {
        GetComponent<UISlider>().numberOfSteps = arg_Step;
    }

    void SetText(string arg_Text)
    {
        ObjectFinder.Seek(this.gameObject, "Thumb", "lbl_Count").GetComponent<UILabel>().text = arg_Text;
    }

    void SetValue(float m_Value)
    {
        GetComponent<UISlider>().value = m_Value;
    }


}
