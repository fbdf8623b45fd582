using System;

namespace OwlLibForUnity.EventUtil
{
    /// <summary>
    /// EventType(Type)에 대한 표현을 외부에 무조건 노출시키지 않도록 하여 Type Dependency 를 줄일 수 있게 해준다.
    /// </summary>
    internal interface IEventCommandObject
    {
        /// <summary>
        /// Event Type
        /// </summary>
        Type EventType { get; }

        /// <summary>
        /// Event Type 에 대한 Hash
        /// </summary>
        int EventTypeHash { get; }
    }
}
