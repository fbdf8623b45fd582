/*
 * Applies a repeating XOR key, mixed with a one-byte random key, to a byte range. Because XOR
 * undoes itself, the encript and decript paths run the same operation.
 */
using System;
using System.IO;

namespace OwlLibForUnity.Encript.StaticSizeEncripter
{
    /// <summary>
    /// 고정된 Sized Packet 에 대한 XOR Encripter
    /// </summary>
    public sealed class XORStaticSizeEncripter : IStaticSizeEncripter
    {
        /// <summary>
        /// Key bytes are chosen by absolute array index modulo key length, so both sides must use
        /// the same startOffset; an empty key throws DivideByZeroException when count &gt; 0.
        /// </summary>
        private readonly byte[] encriptKey;

        /// <summary>
        /// XOR 연산시 사용할 Key 값 지정 및 생성자
        /// </summary>
        public XORStaticSizeEncripter(byte[] encriptKey)
        {
            if (encriptKey == null)
            {
                throw new ArgumentNullException("XOREncripter.XOREncripter, encriptKey can not support null");
            }

            this.encriptKey = encriptKey;
        }

        public bool IsFixedSizeEncripter
        {
            get { return true; }
        }

        public void Encript(byte[] array, int startOffset, int count, byte randomKey)
        {
            // For example, data 0x5A with key byte 0x0F and random key 0x30 gives a mask of 0x3F,
            // so the result is 0x65; applying it again gives back 0x5A.
            StaticSizeShaker.XorShake(array, startOffset, count, encriptKey, (byte)(randomKey));
        }

        public void Decreipt(byte[] array, int startOffset, int count, byte randomKey)
        {
            StaticSizeShaker.XorShake(array, startOffset, count, encriptKey, (byte)(randomKey));
        }

        public void Encript(MemoryStream source, out MemoryStream encripted, int startOffset, int count, byte randomKey)
        {
            encripted = new MemoryStream();
            // WriteTo copies the whole source contents, so the XOR changes only the copy.
            source.WriteTo(encripted);

            // GetBuffer exposes the copy's underlying array, so the offsets index from the start
            // of the stream data.
            StaticSizeShaker.XorShake(encripted.GetBuffer(), startOffset, count, encriptKey, (byte)(randomKey));
        }

        public void Decreipt(MemoryStream source, out MemoryStream decripted, int startOffset, int count, byte randomKey)
        {
            decripted = new MemoryStream();
            source.WriteTo(decripted);

            StaticSizeShaker.XorShake(decripted.GetBuffer(), startOffset, count, encriptKey, (byte)(randomKey));
        }
    }
}
