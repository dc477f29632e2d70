using System;
using System.Reflection;
using JALREVIK.BPMSuite.Services.TalraNor;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 059 PDGS.Invoke: a name that is a public static method of Components.PDGS (any case) runs
    /// that method with the request's ParamList; any other name goes to Reflect, the mapped route
    /// (control-panel switch, then Resources/PDGS.mapper).
    /// </summary>
    public class PdgsDispatchTests
    {
        private static RequestResponseBase Invoke(string methodName)
        {
            var request = new InvokeSimpleRequest { MethodName = methodName, ParamList = "<ParamList />" };
            return new JALREVIK.BPMSuite.Services.TalraNor.Services.PDGS().Invoke(request);
        }

        // The component method itself runs: with no UserID/ProfileID in the list it fails reading
        // its parameter, before any database is reached.
        [Theory]
        [InlineData("UserGetOne")]
        [InlineData("usergetone")]
        [InlineData("PROFILEGETRIGHT")]
        [InlineData("UserChangePassword")]
        public void Direct_method_runs_the_component(string methodName)
        {
            var ex = Assert.Throws<TargetInvocationException>(() => Invoke(methodName));
            Assert.IsType<NullReferenceException>(ex.InnerException);
        }

        // No component method of that name: the mapped route. It first asks the control panel
        // (database Services, through the SQL Server stand-in) whether the Digital Gate Service is
        // on; it is, so a method the mapper lacks comes back as the error text in the body.
        [Fact]
        public void Other_names_take_the_mapped_route()
        {
            var response = (InvokeResponse)Invoke("Common|NoSuchMethod");
            Assert.Contains("NullReferenceException", response.Body);
        }
    }
}
