using System;
using System.Diagnostics.Contracts;

namespace OwlLibForUnity.MemoryUtil
{
    public interface IMemoryWrapper
    {
        /// <summary>
        /// 현재 위치
        /// </summary>
        Int32 Position { get; }

        /// <summary>
        /// 데이터 쓰기
        /// </summary>
        void Write(Byte[] buffer, Int32 startIndex, Int32 length);

        /// <summary>
        /// 읽기 전용 스트림 얻기
        /// </summary>
        System.IO.MemoryStream GetReadStreamOnWrited();

        /// <summary>
        /// 할당 크기
        /// </summary>
        Int32 GetCapacity();

        /// <summary>
        /// 미사용 크기
        /// </summary>
        Int32 GetLeftLength();

        /// <summary>
        /// 전체 제거
        /// </summary>
        void RemoveAll();

        /// <summary>
        /// 부분 제거
        /// </summary>
        void Remove(Int32 length);
    }
}
