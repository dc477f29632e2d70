/*
 * Wraps one untyped payload that the queue code fills with Base64 text of a binary-serialized
 * object before sending.
 */
using System;

namespace Elrevio.LorneZa.Libraries.gMSGQ
{
    /// <summary>
    /// Cuerpo del mensaje
    /// </summary>
    [Serializable]
    public class EGenericBody
    {
        object m_oData;
        /// <summary>
        /// Readers call ToString on this value and decode it as Base64.
        /// </summary>
        public object Data
        {
            get { return m_oData; }
            set { m_oData = value; }
        }
    }
}
