using System;
using System.Globalization;

namespace Bime
{
    class class_dateconvert
    {
        /// <summary>
        /// تبدیل تاریخ میلادی به خورشیدی به صورت عدد yyyymmdd
        /// </summary>
        public int toSunDat(int Year, int Month, int Day)
        {
            PersianCalendar pc = new PersianCalendar();
            DateTime dat = new DateTime(Year, Month, Day);
            return pc.GetYear(dat) * 10000 + pc.GetMonth(dat) * 100 + pc.GetDayOfMonth(dat);
        }
    }
}
