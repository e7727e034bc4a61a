using System;

/// <summary>
/// 구간 날짜
/// </summary>
namespace Packet.Data
{
    public class SectionDateTimeFormat
    {
        public SectionDateTimeFormat()
        {
            Initialize();
        }
        public SectionDateTimeFormat(SectionDateTimeFormat rhs)
        {
            // Copies two strings; it reads rhs, so rhs must not be null.
            Initialize();
            StartFormat = rhs.StartFormat;
            EndFormat = rhs.EndFormat;
        }

        /// <summary>
        /// 구간 날짜 시작 시간
        /// </summary>
        public string StartFormat { get; set; }

        /// <summary>
        ///  구간 날짜 종료 시간
        /// </summary>
        public string EndFormat { get; set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            StartFormat = String.Empty;
            EndFormat = String.Empty;
        }
    }
}
