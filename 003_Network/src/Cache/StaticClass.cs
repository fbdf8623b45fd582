namespace OwlLibForUnity.Cache
{
    /// <summary>
    /// 클래스 객체를 청캐싱해주는 stativ 객체
    /// </summary>
    public static class StaticClass<CLASS_TYPE> where CLASS_TYPE : class, new()
    {
        /// <summary>
        /// 캐싱되는 객체
        /// </summary>
        private static readonly CLASS_TYPE cachedObject = new CLASS_TYPE();

        /// <summary>
        /// 프로퍼티 : cachedObject
        /// </summary>
        public static CLASS_TYPE ClassObject
        {
            get { return cachedObject; }
        }
    }
}
