using System.Collections.Generic;

namespace OwlLibForUnity
{
    /// <summary>
    /// Int64 목록을 비트 배열로 읽음 (index 0 = 첫 Int64 의 최하위 비트)
    /// </summary>
    public sealed class BitList
    {
        readonly List<long> m_Bits;

        public BitList(List<long> bits)
        {
            m_Bits = bits ?? new List<long>();
        }

        public bool IsEnable(int index)
        {
            int slot = index / 64;
            if (index < 0 || slot >= m_Bits.Count)
                return false;
            return ((m_Bits[slot] >> (index % 64)) & 1L) != 0;
        }
    }
}
