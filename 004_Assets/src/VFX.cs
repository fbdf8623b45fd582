using UnityEngine;

// VfxList 에서 불러온 이펙트 하나 : Play 하면 켜지고 m_Time 초 뒤 꺼진다 (0 이면 StopFX 까지 계속).
public class VFX : MonoBehaviour
{
    public float m_Time;

    public void Initialize()
    {
        gameObject.SetActive(false);
    }

    public void Play()
    {
        gameObject.SetActive(true);
        // Replaying cancels the pending Stop, so the full m_Time counts from the latest Play.
        CancelInvoke("Stop");
        if (m_Time > 0f)
            Invoke("Stop", m_Time);
    }

    void Stop()
    {
        gameObject.SetActive(false);
    }
}
