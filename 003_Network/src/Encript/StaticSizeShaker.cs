namespace OwlLibForUnity.Encript
{
    /// <summary>
    /// 정적인 Size 에 대한 Encript 와 Decript 를 제공해주는 클래스 모음 
    /// </summary>
    public class StaticSizeShaker
    {
        /// <summary>
        /// 기존의 xor shake 알고리즘에 randomKey 도 추가하여 shake 수행
        /// bKey = bitbitKey[i % bitbitKeyLength]
        /// rKey = 패킷마다 매번 바뀌는 Header 에 존재하는 한 바이트 키
        /// </summary>
        public static void XorShake(byte[] array, int startOffset, int count, byte[] basekeyList, byte randomKey)
        {
            var end = startOffset + count;
            var basekeyListCount = basekeyList.Length;

            // A count of zero leaves the array unchanged.
            for (int i = startOffset; i < end; ++i)
            {
                // The key index follows the absolute index i, not i - startOffset, so Decript must
                // use the same startOffset. For example, with a key length of 4 and a startOffset
                // of 6, the first byte uses key[2].
                var basekeyIndex = (i % basekeyListCount);
                array[i] = (byte)(array[i] ^ (basekeyList[basekeyIndex] ^ randomKey));
            }
        }

        /// <summary>
        /// 기존의 단순한 xor shake 알고리즘
        /// bKey = bitbitKey
        /// </summary>
        public static void XorShake(byte[] array, int startOffset, int count, byte[] basekeyList)
        {
            var end = startOffset + count;
            var basekeyListCount = basekeyList.Length;

            for (int i = startOffset; i < end; ++i)
            {
                var basekeyIndex = (i % basekeyListCount);
                array[i] = (byte)(array[i] ^ (basekeyList[basekeyIndex]));
            }
        }
    }
}
