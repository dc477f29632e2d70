using System;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>105 UsrInterface.Engine over the user tables of Jalrevik.</summary>
    public class UsrInterfaceEngineTests
    {
        [Fact]
        public void UsrGetOneUser_reads_a_name_holding_the_word_Table_unchanged()
        {
            // "tstt" plus 10 hex characters, a new user id on every run.
            string szUsrId = "tstt" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // "Tabler" holds the word "Table"; the read must return it unaltered.
            ProfilesPagesTests.Execute("INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, @p1, @p2)", szUsrId, "Mesa", "Tabler");

            var oUser = new Jalrevik.UsrInterface.Engine().UsrGetOneUser(szUsrId)[0];

            Assert.Equal("Mesa|Tabler", oUser.UsrFirstName + "|" + oUser.UsrLastName);
        }
    }
}
