using System;

namespace OwlLibForUnity.Cache
{
    /// <summary>
    /// Type 객체를 캐싱해주는 static 객체
    /// </summary>
    public static class StaticType<OBJECT_TYPE>
    {
        /// <summary>
        /// Type 객체을 캐싱해둠
        /// </summary>
        private static readonly Type objectType = typeof(OBJECT_TYPE);

        /// <summary>
        /// Type name
        /// </summary>
        private static readonly string objectName = typeof(OBJECT_TYPE).Name;

        /// <summary>
        /// Type dynamic hash
        /// </summary>
        private static readonly int objectTypeDynamicHash = typeof(OBJECT_TYPE).GetHashCode();

        /// <summary>
        /// 프로퍼티 : objectType
        /// </summary>
        public static Type ObjectType
        {
            get { return objectType; }
        }

        /// <summary>
        /// 프로퍼티 : objectName
        /// </summary>
        public static string ObjectName
        {
            get { return objectName; }
        }

        /// <summary>
        /// 프로퍼티 : dynamicHash
        /// </summary>
        public static int ObjectDynamicHash
        {
            get { return objectTypeDynamicHash; }
        }
    }
}
