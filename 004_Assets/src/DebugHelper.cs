using UnityEngine;


public class DebugHelper
{
    private static DevSettingsSO m_DevSettings = null;

    public DebugHelper()
    {

    }

    /// <summary>
    /// 로그 출력 설정 초기화(Resources폴더에서 읽어옴)
    /// </summary>
    public static void Initialized()
    {

        // Loaded lazily by Log. The cast yields null if the asset isn't a DevSettingsSO.
        m_DevSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;



    }

    /// <summary>
    /// Log 출력 함수
    /// </summary>
    /// <param name="arg_Body">출력 내용</param>
    /// <param name="arg_Args">가변 인자 값</param>
    public static void Log(string arg_Body, params object[] arg_Args)
    {
        if (m_DevSettings == null) Initialized();
        // On LIVE the call returns at once.
        switch (m_DevSettings.m_ConnectTo)
        {
            case DevSettingsSO.ConnectTo.LIVE:
                return;
        }

        if (arg_Args == null)
        {
            return;
        }
    }

}
