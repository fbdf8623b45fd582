using System.IO;

namespace OwlLibForUnity.Encript.StaticSizeEncripter
{
    /// <summary>
    /// 정적인 사이즈를 갖는 데이터에 대한 Encript 와 Decript 를 제공해주는 인터페이스
    /// </summary>
    public interface IStaticSizeEncripter
    {
        /// <summary>
        /// 고정된 크기만 Encript 와 Decript 를 수행하는지에 대한 여부
        /// </summary>
        bool IsFixedSizeEncripter { get; }

        /// <summary>
        /// 바이트 배열을 입력받아 Encript 를 수행합니다.
        /// </summary>
        void Encript(byte[] array, int startOffset, int count, byte randomKey);

        /// <summary>
        /// 바이트 배열을 입력받아 Decript 를 수행합니다.
        /// </summary>
        void Decreipt(byte[] array, int startOffset, int count, byte randomKey);

        /// <summary>
        /// 스트림 데이터를 입력받아 Encript 를 수행합니다.
        /// 원본의 position 을 수정합니다. MainStream 을 쓰는 데이터에 대해서는 Encript 기법을 사용하지 않음
        /// 왜냐하면 Socket 에 dispatch 가 보장 되지 않기 때문임!
        /// </summary>
        void Encript(MemoryStream source, out MemoryStream encripted, int startOffset, int count, byte randomKey);

        /// <summary>
        /// 스트림 데이터를 입력받아 Decript 를 수행합니다.
        /// 원본의 position 을 수정합니다. MainStream 을 쓰는 데이터에 대해서는 Encript 기법을 사용하지 않음
        /// 왜냐하면 Socket 에 dispatch 가 보장 되지 않기 때문임!
        /// </summary>
        void Decreipt(MemoryStream source, out MemoryStream decripted, int startOffset, int count, byte randomKey);
    }
}
