namespace OwlLibForUnity
{
    /// <summary>
    /// 스케줄러를 수행하는 클래스가 가져야 할 인터페이스
    /// </summary>
    public interface ITaskExcuter
    {
        /// <summary>
        /// 스케줄러의 고유한 Key
        /// </summary>
        long Key { get; }

        /// <summary>
        /// 인자로 받은 key와 넣치하는지를 반환함!
        /// </summary>
        bool IsEqualKey(long key);

        /// <summary>
        /// 스케줄러가 일정단위로 Update 되어야 하는지에 대한 여부를 판단하고 처리함!
        /// </summary>
        /// <returns> update 에 대한 구동이 완료되었는지에 대한 여부 </returns>
        bool Update(double deltaTime);
    }
}
