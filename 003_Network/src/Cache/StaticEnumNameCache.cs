/*
 * Caches the name-to-value and value-to-name mappings of an enum type in two dictionaries built
 * once per closed generic type. Get turns a value into its name and throws for a value with no
 * entry. TryGet turns a name into its value and returns false when the name is unknown. Both
 * tables check that the type is an enum, so using a non-enum type fails on first access to the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OwlLibForUnity.Cache
{
    /// <summary>
    /// enum 객체에 대한 이름을 캐싱하는 static 클래스
    /// </summary>
    public static class StaticEnumNameCache<ENUM_TYPE>
    {
        /// <summary>
        /// stringToEnum cache table
        /// </summary>
        private static readonly Dictionary<string, ENUM_TYPE> stringToEnumTable = CreateStringToEnumTable();

        /// <summary>
        /// enumToString cache table
        /// </summary>
        private static readonly Dictionary<ENUM_TYPE, string> enumToStringTable = CreateEnumToStringTable();

        /// <summary>
        /// enum 으로부터 string 값으로 변환(cache 사용)
        /// </summary>
        public static string Get(ENUM_TYPE key)
        {
            string value = null;

            // The lookup is a dictionary hit, so no reflection runs after the type is initialised.
            if (enumToStringTable.TryGetValue(key, out value))
            {
                return value;
            }

            // This is reached for a value cast from a number that no member declares; for example,
            // (MyEnum)99 when no member has the value 99.
            throw new ArgumentException(String.Format("invalid intpu enum : {0}", key));
        }

        /// <summary>
        /// string 에서 enum 으로 변환(cache 사용)
        /// </summary>
        public static bool TryGet(string enumString, out ENUM_TYPE value)
        {
            // The match is case-sensitive by ordinal, using the default string comparer, so "a"
            // does not find member A.
            if (stringToEnumTable.TryGetValue(enumString, out value))
            {
                return true;
            }

            return false;
        }

        private static Dictionary<ENUM_TYPE, string> CreateEnumToStringTable()
        {
            if (!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException(String.Format("StaticEnumNameCache, not enum type : {0}", typeof(ENUM_TYPE).ToString()));
            }

            // Distinct is needed because aliased members share one value; for enum {A = 1, B = 1},
            // GetValues yields 1 twice, and ToDictionary would throw on the duplicate key.
            return Enum.GetValues(typeof(ENUM_TYPE)).Cast<ENUM_TYPE>().Distinct().ToDictionary(enumValue => enumValue, enumValue => enumValue.ToString());
        }

        private static Dictionary<string, ENUM_TYPE> CreateStringToEnumTable()
        {
            if (!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException(String.Format("StaticEnumNameCache, not enum type : {0}", typeof(ENUM_TYPE).ToString()));
            }

            // Names are always unique, so no Distinct is needed here; both aliases A and B map to
            // the same value 1.
            return Enum.GetNames(typeof(ENUM_TYPE)).ToDictionary(enumName => enumName, enumName => (ENUM_TYPE)Enum.Parse(typeof(ENUM_TYPE), enumName));
        }
    }
}
