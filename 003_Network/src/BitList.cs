/*
 * Treats a list of 64-bit words as a growable bit array, where bit n lives in word n / 64 at
 * position n % 64. For example, index 70 is bit 6 of the second word. Reads past the end give
 * false, while writes append zero words until the needed word exists.
 */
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
            // The given list is stored by reference, so writes through this class change the
            // caller's list too. A null list becomes a new empty one.
            m_Bits = bits ?? new List<long>();
        }

        public bool IsEnable(int index)
        {
            int slot = index / 64;
            if (index < 0 || slot >= m_Bits.Count)
                return false;
            return ((m_Bits[slot] >> (index % 64)) & 1L) != 0;
        }

        public void SetEnable(int index)
        {
            this[index] = true;
        }

        /// <summary>
        /// 담을 수 있는 비트 수
        /// </summary>
        public int GetMaxFieldCount()
        {
            // This counts only the words that exist now. A later write past this count grows the
            // list, so the capacity can rise.
            return m_Bits.Count * 64;
        }

        public bool this[int index]
        {
            get { return IsEnable(index); }
            set
            {
                // The list grows even when false is written. For example, setting index 200 to
                // false on an empty list adds 4 zero words.
                while (m_Bits.Count <= index / 64)
                    m_Bits.Add(0);
                long bit = 1L << (index % 64);
                m_Bits[index / 64] = value ? (m_Bits[index / 64] | bit) : (m_Bits[index / 64] & ~bit);
            }
        }
    }
}
