/*
 * Seeds a user, an instance, an activity, an activity row and a log row directly in SQL. It opens
 * a session with CoreServicesSite.Token, since this user has no password to log in with. It then
 * asks BPService.GetTraceText for the trace in English. The activity lists Spanish first, as its
 * default, and English second, so the trace must pick the described language by the id asked for,
 * not by position or the default flag.
 */
using System;
using System.Linq;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.BusinessProcess.MessageContracts;
using ServiceInterface.BusinessProcess.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>127 BPService GetTraceText (009 InboxBL): an activity's name in the trace is the one of the language asked for.</summary>
    [Collection("CoreServicesSite")]
    public class TraceLanguageTests
    {
        /// <summary>
        /// Keeps the shared site fixture so the test can open a channel to BPService.svc.
        /// </summary>
        private readonly CoreServicesSite m_oSite;
        public TraceLanguageTests(CoreServicesSite poSite) { m_oSite = poSite; }

        [Fact]
        public void The_trace_names_the_activity_in_the_language_asked_for_when_it_is_not_listed_first()
        {
            // One random id serves as InsId, PngInsId and PngId, and it also goes into the user
            // name, so the rows of this test link to each other and to no other test.
            int iId = new Random().Next(100000000, 900000000);
            string szUsr = "trl" + iId;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, 'Ana', 'Rey')", szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p0, 1, 1, @p1)", iId, DateTime.Now);
            // ActDescription is "x", and the language descriptions live only in ActDefinition as
            // UTF-16 XML. Taking the first or default entry would give "Aprobar" instead of
            // "Approve".
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 1, 1, 'x', @p1)", iId,
                Encoding.Unicode.GetBytes("<Activity><Type>N</Type><ExecutionType>M</ExecutionType><Description><Languages>"
                    + "<Language><LanguageId>Spanish</LanguageId><Default>1</Default><Description>Aprobar</Description></Language>"
                    + "<Language><LanguageId>English</LanguageId><Default>0</Default><Description>Approve</Description></Language>"
                    + "</Languages></Description></Activity>"));
            // Ties the user to the instance's activity 1.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock, ISPADue) VALUES (@p0, @p0, 1, 1, 1, 1, @p1, @p2, 0, 0)",
                iId, szUsr, DateTime.Now);
            // The log entry is dated five minutes in the past.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate) VALUES (@p0, @p1, 1, 1, 1, @p1, @p1, 1, @p2)",
                szUsr, iId, DateTime.Now.AddMinutes(-5));

            var lActivities = m_oSite.Client<IBPService>("BPService.svc").GetTraceText(new GetTraceTextRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr),
                LanguageId = "English", PngId = iId, VersionId = 1, InsId = iId, ShowAll = true }).Activities;

            // The trace must hold exactly one activity, named in English.
            Assert.Equal("Approve", Assert.Single(lActivities).Properties.ActDescription);
        }
    }
}
