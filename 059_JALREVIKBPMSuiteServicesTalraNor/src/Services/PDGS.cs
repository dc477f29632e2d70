/*
 * Implements the service endpoint: Invoke picks a public static method of the components PDGS
 * class by the request's method name and calls it with the request's parameter list, handing any
 * other name to that class's Reflect. Errors are sent to the log queue and rethrown.
 */
using System;
using JALREVIK.BPMSuite.Services.TalraNor.Interfaces;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Jalrevik.UsrInterface;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Services.TalraNor.Services
{
    public class PDGS : IPDGS
    {
        /// <summary>
        /// Names listed for serialization. Dispatch itself uses the request's MethodName string,
        /// and names with no static method in the components class, such as the first two, go
        /// through Reflect.
        /// </summary>
        public enum InvokeMethodName
        { 
            UserGetAllOrgUoProf = 0,
            UserGetDefaultOrgUoProfile = 1, 
            UserChangePassword = 2, 
            UserGetOne = 3, 
            ProfileGetRight = 4
        };

        #region Implementation of IPDGS
        public RequestResponseBase Invoke(RequestResponseBase request)
        {
            try
            {
                // The match ignores case, so "usergetone" reaches UserGetOne; the method found is
                // called with exactly one ParamList argument.
                System.Reflection.MethodInfo oMethodInfo = typeof(JALREVIK.BPMSuite.Services.TalraNor.Components.PDGS).GetMethod(request.MethodName, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (oMethodInfo != null)
                {
                    return new InvokeResponse()
                    {
                        MethodName = request.MethodName,
                        Body = oMethodInfo.Invoke(null, new object[] { ParamList.GetParamList(request["ParamList"].ToString()) }).ToString()
                    };
                }
                else
                {
                    return new InvokeResponse()
                    {
                        MethodName = request.MethodName,
                        Body = JALREVIK.BPMSuite.Services.TalraNor.Components.PDGS.Reflect(request.MethodName,
                            ParamList.GetParamList(request["ParamList"].ToString()))
                    };
                }
            }
            catch (Exception oException)
            {
                // The exception is logged under the service name and rethrown, so the caller still
                // receives the fault.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oException, "Digital Gate Service"));
                throw;
            }
        }
        #endregion

        #region Private Methods
        private void ValidarUsuario(RequestResponseBase request)
        {
            // Empty or missing credentials are rejected before the password check is attempted.
            if ((string.IsNullOrEmpty(request.UsrId)) || (string.IsNullOrEmpty(request.UsrPwd)))
            {
                throw new Exception(Properties.Resource.IDS_AUTHENTICATION_ERROR);
            }

            if (!new Engine().UsrCheckPassword(request.UsrId, request.UsrPwd))
            {
                throw new Exception(Properties.Resource.IDS_AUTHENTICATION_ERROR);
            }
        }

 
        #endregion Private Methods
    }
}
