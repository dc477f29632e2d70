/*
 * Maps each reader row to a ServiceBE, turning DBNull into a default value for each field.
 */
namespace BusinessLogic.GeneralDomain.Translators
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using BusinessEntities.GeneralDomain;

    public class ServiceDRTranslators
    {
        public static List<ServiceBE> TranslateServiceDRToBE(IDataReader po_Reader)
        {
            List<ServiceBE> loServices = new List<ServiceBE>();

            // One buffer, sized to the column count, is reused for every row.
            object[] values = new object[po_Reader.FieldCount];

            // Ordinals are looked up once before reading, so a missing column fails before any row
            // is consumed.
            int iSvcWndId = po_Reader.GetOrdinal("SvcWndId");
            int iSvcWndOrder = po_Reader.GetOrdinal("SvcWndOrder");
            int iActivo = po_Reader.GetOrdinal("Activo");
            int iSvcWndDescription = po_Reader.GetOrdinal("SvcWndDescription");
            int iSvcWndType = po_Reader.GetOrdinal("SvcWndType");
            
            while (po_Reader.Read())
            {
                po_Reader.GetValues(values);

                ServiceBE Service = new ServiceBE();

                // Id falls back to 0, Order and Activo to null, and the text fields to an empty
                // string. The casts unbox directly, so each column must hold exactly an int, bool
                // or string; a boxed long in SvcWndId would throw InvalidCastException.
                Service.Id = values[iSvcWndId] == DBNull.Value ? 0 : (int)values[iSvcWndId];
                Service.Order = values[iSvcWndOrder] == DBNull.Value ? (int?)null : (int?)values[iSvcWndOrder];
                Service.Activo = values[iActivo] == DBNull.Value ? (bool?)null : (bool?)values[iActivo];
                Service.Description = values[iSvcWndDescription] == DBNull.Value ? string.Empty : (string)values[iSvcWndDescription];
                Service.Type = values[iSvcWndType] == DBNull.Value ? string.Empty : (string)values[iSvcWndType];
                                

                loServices.Add(Service);
            }

            return loServices;
        }
    }
}
