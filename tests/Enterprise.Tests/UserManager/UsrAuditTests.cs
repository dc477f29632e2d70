using System;
using System.Data.SqlClient;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// 019 AddUsrAudit as 106's pages call it: 110 TalnoTec reads the auditable services
    /// (db/Jalrevik UsrAuditService) and their Audit setting in the service configuration file
    /// (137), then writes the row into UsrAudit of the DigitalGate database.
    /// </summary>
    public class UsrAuditTests
    {
        [Fact]
        public void AddUsrAudit_writes_the_audit_row()
        {
            string usrId = "aud" + Guid.NewGuid().ToString("N").Substring(0, 12);
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(usrId, 7, 9, 42, null, "<Tool Id=\"1\" />", null);

            using (var cnn = new SqlConnection(Elrevio.LorneZa.Helpers.Data.DataHelper.GetConnectionStringNet("DigitalGate")))
            using (var cmd = new SqlCommand("SELECT ServiceId, EntityId, OperationId, Modified, AuditDate FROM UsrAudit WHERE UsrId = @UsrId", cnn))
            {
                cmd.Parameters.AddWithValue("@UsrId", usrId);
                cnn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(7, Convert.ToInt32(reader["ServiceId"]));
                    Assert.Equal(9, Convert.ToInt32(reader["EntityId"]));
                    Assert.Equal(42, Convert.ToInt32(reader["OperationId"]));
                    Assert.Equal("<Tool Id=\"1\" />", reader["Modified"]);
                    Assert.True(Math.Abs((DateTime.Now - (DateTime)reader["AuditDate"]).TotalMinutes) < 5);
                    Assert.False(reader.Read());
                }
            }
        }
    }
}
