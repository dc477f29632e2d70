/*
 * Inserts a method row with a random name for service 4 into the eOperativosJW database. It then
 * checks that the name appears in both control-panel listings of the Business Rules Service, the
 * full one and the active one, and deletes the row in any case.
 */
using System;
using System.Linq;
using JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.Services.ServicesControlPanelInterface;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>067: a service's methods as the control panel lists them (database eOperativosJW).</summary>
    public class ControlPanelTests
    {
        [Fact]
        public void A_service_s_methods_keep_their_names()
        {
            string szName = "TableGetAll" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The insert happens before the try, so the finally block only deletes a row that
            // exists. The delete matches the random name and nothing else.
            PdgsService.Exec("eOperativosJW", "INSERT INTO SvcMethods (IDService, Name, IsActive) VALUES (4, @p0, true)", szName);
            try
            {
                Assert.Contains(szName, Engine.GetAllMethodsByService("Business Rules Service").MethodCollection.Cast<Method>().Select(m => m.Name));
                Assert.Contains(szName, Engine.GetAllMethodsActives("Business Rules Service").MethodCollection.Cast<Method>().Select(m => m.Name));
            }
            finally
            {
                PdgsService.Exec("eOperativosJW", "DELETE FROM SvcMethods WHERE Name = @p0", szName);
            }
        }
    }
}
