/*
 * Wraps one native holiday record. Setup copies the structure behind a pointer into managed
 * fields, and Day looks up a flag in a table with 31 slots per month.
 */
using System;

namespace IxtaNia
{
    class MdcmHoliday
    {
        internal VelreniaSession conn_;

        /// <summary>
        /// 休假檔地址
        /// </summary>
        private HolidayFlag[] Flag_;

        internal MdcmHoliday(VelreniaSession conn, IntPtr pHoliday)
        {
            conn_ = conn;
            Setup(pHoliday);
        }

        /// <summary>
        /// 有人來設定 Holiday
        /// </summary>
        /// <param name="pHoliday"></param>
        internal void Setup(IntPtr pHoliday)
        {
            // PtrToStructure copies the data, so later changes at pHoliday are not seen until
            // Setup runs again.
            Mdcm_Holiday holiday = (Mdcm_Holiday)System.Runtime.InteropServices.Marshal.PtrToStructure(pHoliday, typeof(Mdcm_Holiday));

            Abbr = holiday.Abbr;
            Year = holiday.Year;
            Flag_ = holiday.Flag;
        }

        /// <summary>
        /// Holiday白話文說明
        /// </summary>
        public string Abbr { get; internal set; }

        /// <summary>
        /// 年
        /// </summary>
        public ushort Year { get; internal set; }

        /// <summary>
        /// 依月份與日期檢查是否為休假
        /// </summary>
        /// <param name="Month">1..12</param>
        /// <param name="Day">1..31</param>
        /// <returns></returns>
        public HolidayFlag Day(int Month, int Day)
        {
            // Example: Month 3, Day 5 maps to index 2*31+4 = 66. Month 2, Day 30 still indexes
            // slot 60 and returns whatever flag is stored there.
            if (Month >= 1 && Month <= 12 && Day >= 1 && Day <= 31)
                return Flag_[(Month - 1) * 31 + (Day - 1)];
            else
                return HolidayFlag.NotExist;
        }
    }
}
