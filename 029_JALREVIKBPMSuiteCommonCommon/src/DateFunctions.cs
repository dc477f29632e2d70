using System;

namespace JALREVIK.BPMSuite.Common.Common
{
    /// <summary>
    /// Funciones de Fecha
    /// </summary>
    public class DateFunctions
    {

        /// <summary>
        /// Concatena Fecha u Hora en un valor double
        /// </summary>
        ///  20150514.1712580910
        public static double DateTimeMerge(string pDate, string pTime)
        {
            double lDate;
            // Only an exact "" counts as empty. A null input reaches pTime.Length and throws, and
            // spaces make double.Parse throw.
            if (pDate == "")
            {
                lDate = 0.0;
            }
            else
            {
                // double.Parse follows the current culture, so separators in the text have to
                // match that culture.
                lDate = double.Parse(pDate);
            }
            double lTime;
            if (pTime == "")
            {
                lTime = 0.0;
            }
            else
            {
                lTime = double.Parse(pTime);
            }
            // Turns the time digits into a fraction using the string's length, so leading zeros
            // count. For example "1712580910" gives 0.1712580910, and with date "20150514" the
            // result is 20150514.1712580910.
            lTime = lTime / Math.Pow((double)10, (double)pTime.Length);
            return lDate + lTime;
        }

        /// <summary>
        /// Convierte una Hora int64 en double
        /// </summary>
        /// Example:  183506022 => 18:35:06:022ms
        public static double FormatDateLngToDbl(string pTime)
        {
            // Blank or whitespace input returns 0. Otherwise the digits become a fraction, so
            // "183506022" gives 0.183506022.
            if (string.IsNullOrWhiteSpace(pTime)) return 0;
            return double.Parse(pTime) / Math.Pow(10.0, pTime.Length);
        }


        /// <summary>
        /// Determina el Dia de la semana. 1..7
        /// </summary>
        public static int WeekDay(DateTime pDate)
        {
            // DayOfWeek counts Sunday as 0, so this returns 1 for Sunday through 7 for Saturday.
            return (int)(pDate.DayOfWeek) + 1;
        }

        /// <summary>
        /// Devuelve la Fecha en formato string
        /// </summary>
        public static string FormatDateTimeToDateLong(DateTime pDateTime)
        {
            // Returns the OLE Automation day number with no fraction, such as "42138", formatted
            // with the current culture.
            return pDateTime.Date.ToOADate().ToString();
        }

        /// <summary>
        /// Devuelve la Hora en formato string
        /// </summary>
        public static string FormatDateTimeToTimeLong(DateTime pDateTime)
        {
            // Keeps the day fraction to 15 places and drops the leading "0." with Substring(2).
            // This assumes the culture's decimal separator is one character.
            return (pDateTime.ToOADate() - pDateTime.Date.ToOADate()).ToString("0.000000000000000").Substring(2);
        }
       


    }
}
