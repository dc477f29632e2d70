/*
 * Tests seed the user tables directly through ProfilesPagesTests.Execute and then read the rows
 * back through the engines. Each id gets a fresh GUID fragment, so repeated runs don't reuse
 * earlier rows. The first test checks that stored names come back unchanged. The second test
 * checks that ProfUsersBL enforces profile rights.
 */
using System;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>105 UsrInterface.Engine over the user tables of Jalrevik; 013's profile users over 097 and the rights of 094.</summary>
    public class UsrInterfaceEngineTests
    {
        [Fact]
        public void UsrGetOneUser_reads_a_name_holding_the_word_Table_unchanged()
        {
            // "tstt" plus 10 hex characters gives a 14-character id.
            string szUsrId = "tstt" + Guid.NewGuid().ToString("N").Substring(0, 10);
            ProfilesPagesTests.Execute("INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, @p1, @p2)", szUsrId, "Mesa", "Tabler");

            var oUser = new Jalrevik.UsrInterface.Engine().UsrGetOneUser(szUsrId)[0];

            Assert.Equal("Mesa|Tabler", oUser.UsrFirstName + "|" + oUser.UsrLastName);
        }

        [Fact]
        public void ProfUsersBL_made_with_the_language_and_engine_alone_checks_the_profile_rights()
        {
            string szPrfId = "tstr" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The row gives the new profile the Login item of group USR with value 1.
            ProfilesPagesTests.Execute("INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'USR', 'Login', '1')", szPrfId);

            var oProfUsers = new ProfUsersBL("English", new ProfUsersNET { ProfUsers = new Jalrevik.ProfUsers.Engine() });

            Assert.Empty(oProfUsers.UsrByProf(szPrfId, szPrfId));
            // Changing only the first argument to an id with no rights rows makes the rights check
            // fail.
            Assert.Throws<PermissionDeniedException>(() => oProfUsers.UsrByProf("other" + szPrfId, szPrfId));
        }
    }
}
