using System;

namespace OwlLibForUnity.Log
{
    /// <summary>
    /// 로그의 저장소에 따른 로그 라이터 인터페이스
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>
        /// 로그 라이터에 메시지 로그를 찍음
        /// </summary>
        void Write(LogTypes logType, UInt16 logId, String message);

        /// <summary>
        /// 해당 로그 라이터에서 활성화시키는 로그 타입
        /// </summary>
        LogTypes EnableLoggingLevel { get; }
    }


    /// <summary>
    /// 로그 타입
    /// ex) 단순 INFO 는 UI 마다 네트워크쪽으로 보내지 않음, ERROR, Exception 등에 대한 로깅은 네트워크쪽으로 보내지도록 처리해야 함
    ///     즉, 로그를 찍고 로깅 타입에 따른 필터링에 따라 필요한 채널에 로그를 던지도록 하는 설계가 중요 
    /// </summary>
    public enum LogTypes
    {
        INFO = 1,
        IMPORTANT,
        WARNING,
        ERROR,
        EXCEPTION
    }
}
