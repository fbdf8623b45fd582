/*
 * Pairs an AES key with its IV, keeping both arrays as given with no length check.
 */
using System;

namespace OwlLibForUnity.Encript
{
    public sealed class AESKey
    {
        public Byte[] Key { get; private set; }
        public Byte[] IV { get; private set; }

        public AESKey(Byte[] key, Byte[] iv)
        {
            Key = key;
            IV = iv;
        }
    }
}
