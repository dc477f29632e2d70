using BusinessEntities.BusinessProcess.Function;
using BusinessEntities.TorvaTra.Instance;
using AttributeBE = BusinessEntities.BusinessProcess.Function.AttributeBE;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.TorvaTra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BusinessLogic.TorvaTra
{
    /// <summary>
    /// Operaciones sobre atributos.
    /// </summary>
    public class Attribute : BaseBL, IAttribute
    {
        /// <summary>
        /// Obtiene el valor de uno de los atributos extendidos de la instancia de una tarea.
        /// </summary>
        /// <param name="plTrxId">Id de la operación.</param>
        /// <param name="pszAtrId">Identificador del atributo a obtener.</param>
        /// <param name="pExtValDataType">Tipo del valor </param>
        /// <param name="pPackage">Paquete de información de la tarea.</param>
        /// <returns>El valor del atributo o null si no existe.</returns>
        public Object AttributeGetValueExtended(long plTrxId, string pszAtrId, AttributeExtValDataType pExtValDataType, PackageBE pPackage)
        {
            // Validation runs before the package is read, so a non-positive transaction id or a
            // blank attribute id throws InvalidParameterException even when the package is null.
            ValidarParametros(plTrxId, pszAtrId);

            Object retorno = null;
            byte[] dato;

            AttributeBE atributo = null;
            // Only attributes that carry an extended value qualify. When several share the id, the
            // first in list order wins.
            IEnumerable<AttributeBE> atributos = from p in pPackage.DataRiverAttributes where p.Id == pszAtrId && p.AtrExtValue != null select p;
            if (atributos != null && atributos.Count() > 0)
            {
                atributo = atributos.First();
            }
            if (atributo != null)
            {
                dato = atributo.AtrExtValue.Data;
                // An extended value with zero bytes yields null, the same result as a missing
                // attribute.
                if (dato.Length != 0)
                {
                    switch (pExtValDataType)
                    {
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.String:
                            retorno = Encoding.UTF8.GetString(dato);
                            break;
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.Long:
                            // Numeric, date and boolean values are stored as text and parsed by
                            // Convert with the current thread culture. The decimal separator for
                            // Double and the date format for DateTime therefore depend on that
                            // culture. Text that does not parse throws FormatException.
                            retorno = Convert.ToInt64(UTF8Encoding.ASCII.GetString(dato));
                            break;
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.Integer:
                            retorno = Convert.ToInt32(UTF8Encoding.ASCII.GetString(dato));
                            break;
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.Double:
                            retorno = Convert.ToDouble(UTF8Encoding.ASCII.GetString(dato));
                            break;
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.DateTime:
                            retorno = Convert.ToDateTime(UTF8Encoding.ASCII.GetString(dato));
                            break;
                        case BusinessEntities.TorvaTra.Instance.AttributeExtValDataType.Boolean:
                            retorno = Convert.ToBoolean(UTF8Encoding.ASCII.GetString(dato));
                            break;
                        // Any other requested type returns the raw byte array unchanged.
                        default:
                            retorno = dato;
                            break;
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Obtiene el valor de uno de los atributos extendidos de la instancia de una tarea.
        /// </summary>
        /// <param name="plTrxId">Id de la operación.</param>
        /// <param name="pszAtrId">Identificador del atributo a obtener.</param>
        /// <param name="pPackage">Paquete de información de la tarea.</param>
        /// <returns>El valor del atributo como una cadena o null si no existe.</returns>
        public string AttributeGetValue(long plTrxId, string pszAtrId, PackageBE pPackage)
        {
            string retorno = string.Empty;
            ValidarParametros(plTrxId, pszAtrId);
            if (pPackage == null)
            {
                return null;
            }

            retorno = GetAtrValue(pPackage.DataRiverAttributes, pszAtrId);
            // The Jalrevik list is consulted only when the DataRiver lookup yields an empty
            // string. A DataRiver attribute whose value is empty therefore also falls through to
            // it.
            if (retorno.Length == 0)
            {
                retorno = GetAtrValue(pPackage.JalrevikAttributes, pszAtrId);
            }

            return retorno;
        }

        /// <summary>
        /// Obtiene el tipo de contenido del valor un atributo extendido de la instancia de una tarea.
        /// </summary>
        /// <param name="plTrxId">Id de la operación.</param>
        /// <param name="pszAtrId">Identificador del atributo a obtener.</param>
        /// <param name="pPackage">Paquete de información de la tarea</param>
        /// <returns>El tipo de contenido del valor del atributo como una cadena o null si no existe.</returns>
        public string AttributeGetContentType(long plTrxId, string pszAtrId, PackageBE pPackage)
        {
            ValidarParametros(plTrxId, pszAtrId);
            string retorno;

            AttributeBE atributo = null;
            retorno = string.Empty;


            IEnumerable<AttributeBE> atributos = from p in pPackage.DataRiverAttributes where p.Id == pszAtrId && p.AtrExtValue != null select p;
            if (atributos != null && atributos.Count() > 0)
            {
                atributo = atributos.First();
            }

            if (atributo != null)
            {
                // When no attribute with an extended value matches, the result is an empty string,
                // not null.
                retorno = atributo.AtrExtValue.ContentType;
            }
            return retorno;
        }

        /// <summary>
        /// Valida los parámetros.
        /// </summary>
        /// <param name="plTrxId">Identificador operación BP.</param>
        /// <param name="pszAtrId">Indica el código de tarea.</param>
        private void ValidarParametros(long plTrxId, string pszAtrId)
        {
            if (plTrxId <= 0)
            {
                throw new InvalidParameterException(GetString("InvalidParameter", "TrxId"));
            }
            // Whitespace-only ids are rejected as well as null or empty ones.
            if (pszAtrId == null || pszAtrId.Trim() == string.Empty)
            {
                throw new InvalidParameterException(GetString("InvalidParameter", "AtrId"));
            }
        }

        /// <summary>
        /// Retorna el valor de un atributo buscado dentro de la lista.
        /// </summary>
        /// <param name="pList">Lista de atributos.</param>
        /// <param name="pszAtrId">Id del atributo el cual se solicita el valor.</param>
        /// <returns>Cadena con el valor del ID solicitado.</returns>
        private static string GetAtrValue(List<AttributeBE> pList, string pszAtrId)
        {
            var valores = from p in pList where p.Id == pszAtrId select p.Value;
            // A missing id is reported as an empty string. A matching attribute whose Value is
            // null returns null.
            if (valores.Count() == 0)
            {
                return string.Empty;
            }
            else
            {
                return valores.First();
            }
        }
    }
}
