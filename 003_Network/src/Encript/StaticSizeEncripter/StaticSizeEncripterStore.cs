/*
 * Maps keys to encripters, for example one per encription type, and routes byte-array or stream
 * encription and decription to the encripter registered for a key. Encripters are registered first
 * with Regist. Get returns null for an unknown key, while the Encript and Decript overloads throw
 * InvalidOperationException instead.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OwlLibForUnity.Encript.StaticSizeEncripter
{
    /// <summary>
    /// StaticSizeEncripter 객체들을 보관하는 객체
    /// StaticSize가 아닌 클래스를 사용하려면, Encript와 Decript의 IO 매커니즘을 만들어줘야 함.
    /// </summary>
    public class StaticSizeEncripterStore<KEY_TYPE>
    {
        /// <summary>
        /// The store is filled only through Regist, so each key holds at most one encripter.
        /// </summary>
        private Dictionary<KEY_TYPE, IStaticSizeEncripter> store; 

        public StaticSizeEncripterStore()
        {
            store = new Dictionary<KEY_TYPE, IStaticSizeEncripter>();
        }

        public void Regist(KEY_TYPE key, IStaticSizeEncripter encripter)
        {
            // Dictionary.Add throws ArgumentException when the key is already registered, so an
            // encripter cannot be replaced silently.
            store.Add(key, encripter);
        }

        public IStaticSizeEncripter Get(KEY_TYPE key)
        {
            IStaticSizeEncripter encripter = null;

            // Returns null for a missing key, so callers must check the result, unlike the Encript
            // and Decript methods below.
            return store.TryGetValue(key, out encripter) ? encripter : null;
        }

        public void Encript(KEY_TYPE key, byte[] array, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter = null;

            if (!store.TryGetValue(key, out encripter))
            {
                throw new InvalidOperationException(String.Format("EncripterStore.Encript, not exist encripter : {0}", key));
            }

            // The offset and count go through unchanged, so the encripter decides how they map
            // onto the array.
            encripter.Encript(array, startOffset, count, encriptRandomKey);
        }

        public void Decript(KEY_TYPE key, byte[] array, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter = null;

            if (!store.TryGetValue(key, out encripter))
            {
                throw new InvalidOperationException(String.Format("EncripterStore.Decript, not exist encripter : {0}", key));
            }

            encripter.Decreipt(array, startOffset, count, encriptRandomKey);
        }

        public void Encript(KEY_TYPE key, MemoryStream source, out MemoryStream encripted, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter = null;

            if (!store.TryGetValue(key, out encripter))
            {
                throw new InvalidOperationException(String.Format("EncripterStore.Encript, not exist encripter : {0}", key));
            }

            // The encripted stream is created by the encripter; this method only forwards the out
            // parameter.
            encripter.Encript(source, out encripted, startOffset, count, encriptRandomKey);
        }

        public void Decript(KEY_TYPE key, MemoryStream source, out MemoryStream decripted, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter = null;

            if (!store.TryGetValue(key, out encripter))
            {
                throw new InvalidOperationException(String.Format("EncripterStore.Decript, not exist encripter : {0}", key));
            }

            // The decripted stream is created by the encripter; the key passed here must match the
            // one used when the data was encripted.
            encripter.Decreipt(source, out decripted, startOffset, count, encriptRandomKey);
        }

    }
}
