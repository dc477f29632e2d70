using System;
using System.Reflection;
using System.Xml;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 058 EvdDspCmdActDue.GetDueDate: the deadline of an activity from its Due definition
    /// (working days Monday to Friday 09:00-18:00; holidays off, so no database is read, but in the holiday test).
    /// </summary>
    public class EvdDueDateTests
    {
        private static DateTime DueDate(DateTime start, int dueTime, int unit, bool workDays = true, bool holidays = false)
        {
            string days = string.Empty;
            if (workDays)
                for (int position = 2; position <= 6; position++)
                    days += "<WorkDay><WeekPosition>" + position + "</WeekPosition><StartWorkTime>375</StartWorkTime><EndWorkTime>75</EndWorkTime></WorkDay>";
            string time = (start.TimeOfDay.TotalDays).ToString("0.000000000000000").Substring(2);
            var doc = new XmlDocument();
            doc.LoadXml("<SourceData><BPE><Due><WorkDays>" + days + "</WorkDays><StartTime><DateValue>" +
                start.Date.ToOADate() + "</DateValue><TimeValue>" + time + "</TimeValue></StartTime><DueTime>" +
                dueTime + "</DueTime><UnitDueTime>" + unit + "</UnitDueTime></Due></BPE></SourceData>");

            Type type = Type.GetType("JALREVIK.BPMSuite.Services.EvdProcessor.EvdDspCmdActDue, JALREVIK.BPMSuite.Services.EvdProcessor", true);
            MethodInfo getDueDate = type.GetMethod("GetDueDate", BindingFlags.NonPublic | BindingFlags.Static);
            return (DateTime)getDueDate.Invoke(null, new object[] { doc.DocumentElement, holidays ? 1 : 0, holidays ? JALREVIK.BPMSuite.Common.Common.Configuration.GetCnnStringJalrevikBPM() : null });
        }

        // Minutes (0) and hours (1, turned into minutes) count working time only.
        [Theory]
        [InlineData("2024-01-08 12:00", 60, 0, "2024-01-08 13:00")]   // inside the same day
        [InlineData("2024-01-08 12:00", 2, 1, "2024-01-08 14:00")]    // hours
        [InlineData("2024-01-08 07:00", 30, 0, "2024-01-08 09:30")]   // before opening: counts from 09:00
        [InlineData("2024-01-08 17:00", 120, 0, "2024-01-09 10:00")]  // runs into the next day
        [InlineData("2024-01-12 16:00", 150, 0, "2024-01-15 09:30")]  // Friday over the weekend to Monday
        public void Minutes_and_hours_count_working_time(string start, int due, int unit, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), DueDate(DateTime.Parse(start), due, unit));
        }

        // Working days (2): the start day counts only before opening; the deadline keeps the start
        // time, or closing time when the start day counted.
        [Theory]
        [InlineData("2024-01-08 12:00", 2, "2024-01-10 12:00")]
        [InlineData("2024-01-08 08:00", 2, "2024-01-09 18:00")]
        [InlineData("2024-01-12 12:00", 1, "2024-01-15 12:00")]       // weekend skipped by week position
        public void Working_days_skip_days_off(string start, int due, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), DueDate(DateTime.Parse(start), due, 2));
        }

        [Fact]
        public void Months_add_calendar_months_at_the_start_time()
        {
            Assert.Equal(new DateTime(2024, 2, 29, 12, 0, 0), DueDate(new DateTime(2024, 1, 31, 12, 0, 0), 1, 3));
        }

        // No working days, or no duration: the start itself is the deadline.
        [Theory]
        [InlineData(0, true)]
        [InlineData(3, false)]
        public void Without_duration_or_work_days_the_start_is_the_deadline(int due, bool workDays)
        {
            var start = new DateTime(2024, 1, 8, 12, 0, 0);
            Assert.Equal(start, DueDate(start, due, 0, workDays));
        }

        // With UseHolidays 1 a day off (USR_HO_HolidaysSeek over usr_holidays) is not a working day.
        [Fact]
        public void A_holiday_is_skipped_when_holidays_are_used()
        {
            Postgres.Run("businessprocess", "INSERT INTO usr_holidays (hodate, hodescription) VALUES ('2024-01-09', 'h27') ON CONFLICT DO NOTHING;");
            try
            {
                Assert.Equal(new DateTime(2024, 1, 11, 12, 0, 0), DueDate(new DateTime(2024, 1, 8, 12, 0, 0), 2, 2, true, true));
            }
            finally
            {
                Postgres.Run("businessprocess", "DELETE FROM usr_holidays WHERE hodate = '2024-01-09' AND hodescription = 'h27';");
            }
        }
    }
}
