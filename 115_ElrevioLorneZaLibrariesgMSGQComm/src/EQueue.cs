/*
 * Defines a serializable message envelope. EQueue pairs a header, holding a name, a description
 * and a MessagePriority that defaults to Normal, with a body that holds a list of arbitrary
 * objects. The body's two-key indexer reads or writes a named public property on one list item
 * through reflection. The default constructor creates an empty header and an empty body. The
 * header-only constructor creates an empty body. The two-argument constructor stores both objects
 * as given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Messaging;

namespace Elrevio.LorneZa.Libraries.gMSGQ.Common
{
    [DataContract]
    public class EQueueHeader
    {
        private String m_szName;
        private String m_szDescription;

        private MessagePriority m_ePriority;

        public EQueueHeader()
        {
            m_szName = String.Empty;
            m_szDescription = String.Empty;
            m_ePriority = MessagePriority.Normal;
        }

        [DataMember]
        public String Name
        {
            get { return m_szName; }
            set { m_szName = value; }
        }

        [DataMember]
        public String Description
        {
            get { return m_szDescription; }
            set { m_szDescription = value; }
        }

        [DataMember]
        public MessagePriority Priority
        {
            get { return m_ePriority; }
            set { m_ePriority = value; }
        }
    }

    [DataContract]
    public class EQueueBody
    {
        private List<Object> m_oData;

        public EQueueBody()
        {
            m_oData = new List<Object>();
        }

        [DataMember]
        public List<Object> Data
        {
            get { return m_oData; }
            // Assigning null here makes AddData throw a NullReferenceException and makes the
            // indexer getter return null.
            set { m_oData = value; }
        }

        public void AddData(Object data)
        {
            m_oData.Add(data);
        }

        /// <summary>
        /// Picks the item at index, then uses reflection to read or write its public property
        /// called fieldName. For example, this[0, "Name"] reads the Name property of the first
        /// item.
        /// </summary>
        public Object this[int index, String fieldName]
        {
            get
            {
                Object p_oData = null;

                try
                {
                    p_oData = m_oData[index];

                    return p_oData.GetType().GetProperty(fieldName).GetValue(p_oData, null);
                }
                catch
                {
                    // Any failure is turned into null: an index out of range, a null item, or a
                    // missing property, where GetProperty returns null. A null result therefore
                    // cannot be told apart from a property whose value is null.
                    return null;
                }
                finally
                {
                    p_oData = null;
                }
            }
            set
            {
                Object p_oData = null;

                try
                {
                    p_oData = m_oData[index];

                    // Unlike the getter, the setter has no catch, so errors reach the caller: a
                    // bad index throws ArgumentOutOfRangeException and a missing property throws
                    // NullReferenceException.
                    p_oData.GetType().GetProperty(fieldName).SetValue(p_oData, value, null);
                }
                finally
                {
                    p_oData = null;
                }
            }
        }
    }

    [DataContract]
    public class EQueue
    {
        private EQueueHeader m_oHeader;
        private EQueueBody m_oBody;

        public EQueue()
        {
            m_oBody = new EQueueBody();
            m_oHeader = new EQueueHeader();
        }

        public EQueue(EQueueHeader header)
        {
            m_oBody = new EQueueBody();
            m_oHeader = header;
        }

        /// <summary>
        /// Neither argument is checked, so a null header or body is stored unchanged.
        /// </summary>
        public EQueue(EQueueHeader header, EQueueBody body)
        {
            m_oBody = body;
            m_oHeader = header;
        }

        [DataMember]
        public EQueueHeader Header
        {
            get { return m_oHeader; }
            set { m_oHeader = value; }
        }

        [DataMember]
        public EQueueBody Body
        {
            get { return m_oBody; }
            set { m_oBody = value; }
        }
    }
}
