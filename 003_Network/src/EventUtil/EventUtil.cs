using System;

namespace OwlLibForUnity.EventUtil
{
    /// <summary>
    /// 이벤트에 대한 통신을 수행하는 인터페이스
    /// EVENT_COMMAND_CATEGORY_TYPE을 세부적으로 제한할 수 있는 형태로 변경 가능
    /// </summary>
    public interface IEventCommunicatorRegister<EVENT_COMMAND_CATEGORY_TYPE>
    {
        /// <summary>
        /// Event 의 종류에 따른 Action 을 조건 없이 강제 등록 함. 
        /// Category에서 BaseCommand 를 정의하고 Base 로부터 상속받은 명령에 대한
        /// 이벤트를 받고 싶을 때 사용!!!!
        /// </summary>
        bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;

        /// <summary>
        /// Event 의 종류에 따라 등록된 Action 을 해제 함. 
        /// </summary>
        bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
    }

    /// <summary>
    /// 이벤트에 대한 통신을 수행하는 인터페이스
    /// EVENT_COMMAND_CATEGORY_TYPE을 세부적으로 제한할 수 있는 형태로 변경 가능
    /// </summary>
    public interface IEventCommunicator<EVENT_COMMAND_CATEGORY_TYPE>
    {
        /// <summary>
        /// 이벤트를 실행함. 
        /// </summary>
        bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
    }
}
