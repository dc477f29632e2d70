/*
 * Holds one message record for serialization through data contracts, XmlSerializer or binary
 * formatting, with a fixed XML namespace at each level of nesting. The parent keeps its own scalar
 * fields and owns a Definition. The Definition keeps a list of Attribute entries, and each
 * Attribute owns an ExtendedValue that pairs a content-type string with raw bytes. Each public
 * constructor creates the object below it, so a new JalrevikCQ already has a Definition with an
 * empty attribute list, and each added Attribute already has an ExtendedValue. XmlSerializer runs
 * these parameterless constructors before it reads elements, so that path also has the nested
 * objects in place.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Messaging;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// With IsNullable = false on XmlRoot, XmlSerializer writes no xsi:nil root for this type.
    /// </summary>
    [Serializable()]
    [DataContract]
    [XmlRoot(ElementName = "JalrevikCQ",
        IsNullable = false,
        Namespace = "http://jalrevik.com/JalrevikCQ/")]
    public class JalrevikCQ
    {
        #region Attributes
        private int m_iTrxId;
        private string m_szGuid;
        private string m_szPcqType;
        /// <summary>
        /// Until it is set, this stays at DateTime.MinValue and is serialized with that value.
        /// </summary>
        private DateTime m_oPcqDate;
        private JalrevikCQ.Definition m_oPcqDefinition;
        /// <summary>
        /// This comes from System.Messaging, and its default value of 0 is MessagePriority.Lowest,
        /// so a record whose priority is never set goes out as Lowest.
        /// </summary>
        private MessagePriority m_ePcqPriority;
        private bool m_bPcqAttachmentsDocuments;
        /// <summary>
        /// This field is separate from Definition.TrxIdExt, and setting one never changes the
        /// other.
        /// </summary>
        private int m_iTrxIdExt;
        #endregion

        #region Properties
        [DataMember]
        [XmlElement(ElementName = "TrxId", IsNullable = false, Type = typeof(int))]
        public int TrxId
        {
            get { return m_iTrxId; }
            set { m_iTrxId = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "Guid", IsNullable = false, Type = typeof(string))]
        public string Guid
        {
            get { return m_szGuid; }
            set { m_szGuid = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "PcqType", IsNullable = false, Type = typeof(string))]
        public string PcqType
        {
            get { return m_szPcqType; }
            set { m_szPcqType = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "PcqDate", IsNullable = false, Type = typeof(DateTime))]
        public DateTime PcqDate
        {
            get { return m_oPcqDate; }
            set { m_oPcqDate = value; }
        }

        /// <summary>
        /// The setter accepts null. Because IsNullable is false on this element, XmlSerializer then
        /// leaves PcqDefinition out of the output instead of writing xsi:nil, and reading that
        /// output back gives the Definition that the constructor built.
        /// </summary>
        [DataMember]
        [XmlElement(ElementName = "PcqDefinition", IsNullable = false, Type = typeof(JalrevikCQ.Definition))]
        public JalrevikCQ.Definition PcqDefinition
        {
            get { return m_oPcqDefinition; }
            set { m_oPcqDefinition = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "PcqPriority", IsNullable = false, Type = typeof(MessagePriority))]
        public MessagePriority PcqPriority
        {
            get { return m_ePcqPriority; }
            set { m_ePcqPriority = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "AttachmentsDocuments", IsNullable = false, Type = typeof(bool))]
        public bool PcqAttachmentsDocuments
        {
            get { return m_bPcqAttachmentsDocuments; }
            set { m_bPcqAttachmentsDocuments = value; }
        }

        [DataMember]
        [XmlElement(ElementName = "TrxIdExt", IsNullable = false, Type = typeof(int))]
        public int TrxIdExt
        {
            get { return m_iTrxIdExt; }
            set { m_iTrxIdExt = value; }
        }
        #endregion

        /// <summary>
        /// Setting TrxId to 0 matches the int default. Creating the Definition here lets callers
        /// write PcqDefinition.PngId and similar members right away, without a null check.
        /// </summary>
        public JalrevikCQ()
        {
            m_iTrxId = 0;
            m_oPcqDefinition = new JalrevikCQ.Definition();
        }

        #region Nested Type: Definition
        /// <summary>
        /// XmlRoot and its namespace apply only when Definition is serialized on its own. Nested
        /// inside JalrevikCQ, it is written under the parent's element name and namespace.
        /// </summary>
        [Serializable()]
        [DataContract]
        [XmlRoot(ElementName = "Definition",
            IsNullable = false,
            Namespace = "http://jalrevik.com/JalrevikCQ/Definition/")]
        public class Definition
        {
            #region Attributes

            private int m_iPngInsId;
            private int m_iPngId;
            private int m_iSubProId;
            private int m_iActId;
            private int m_iInsId;
            private string m_szInsIdOrigin;
            private string m_szUsrId;
            /// <summary>
            /// On the XmlSerializer path this list comes from the constructor, and elements read
            /// from XML are added to it.
            /// </summary>
            private List<JalrevikCQ.Definition.Attribute> m_lstAttributes;
            /// <summary>
            /// This is distinct from the parent's TrxIdExt, and the XML keeps the two as separate
            /// TrxIdExt elements at their own nesting levels.
            /// </summary>
            private int m_iTrxIdExt;
            #endregion

            #region Properties
            [DataMember]
            [XmlElement(ElementName = "PngInsId", IsNullable = false, Type = typeof(int))]
            public int PngInsId
            {
                get { return m_iPngInsId; }
                set { m_iPngInsId = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "PngId", IsNullable = false, Type = typeof(int))]
            public int PngId
            {
                get { return m_iPngId; }
                set { m_iPngId = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "SubProId", IsNullable = false, Type = typeof(int))]
            public int SubProId
            {
                get { return m_iSubProId; }
                set { m_iSubProId = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "ActId", IsNullable = false, Type = typeof(int))]
            public int ActId
            {
                get { return m_iActId; }
                set { m_iActId = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "InsId", IsNullable = false, Type = typeof(int))]
            public int InsId
            {
                get { return m_iInsId; }
                set { m_iInsId = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "InsIdOrigin", IsNullable = false, Type = typeof(string))]
            public string InsIdOrigin
            {
                get { return m_szInsIdOrigin; }
                set { m_szInsIdOrigin = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "UsrId", IsNullable = false, Type = typeof(string))]
            public string UsrId
            {
                get { return m_szUsrId; }
                set { m_szUsrId = value; }
            }

            /// <summary>
            /// XmlElement on a list makes XmlSerializer write each item as its own repeated
            /// Attributes element directly under Definition, with no wrapping element. The XML name
            /// is therefore plural even for a single entry. A null list is omitted from the output.
            /// </summary>
            [DataMember]
            [XmlElement(ElementName = "Attributes", IsNullable = false, Type = typeof(List<JalrevikCQ.Definition.Attribute>))]
            public List<JalrevikCQ.Definition.Attribute> Attributes
            {
                get { return m_lstAttributes; }
                set { m_lstAttributes = value; }
            }

            [DataMember]
            [XmlElement(ElementName = "TrxIdExt", IsNullable = false, Type = typeof(int))]
            public int TrxIdExt
            {
                get { return m_iTrxIdExt; }
                set { m_iTrxIdExt = value; }
            }
            #endregion

            public Definition()
            {
                // The list starts empty so callers can add attributes directly. As with
                // JalrevikCQ, the data-contract and binary paths skip this constructor.
                m_lstAttributes = new List<JalrevikCQ.Definition.Attribute>();
            }

            #region Nested Type: Attribute
            [Serializable()]
            [DataContract]
            [XmlRoot(ElementName = "Attribute",
                IsNullable = false,
                Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/")]
            public class Attribute
            {
                #region Attributes

                /// <summary>
                /// Nothing in these classes checks that AtrId values are unique in the list, so
                /// duplicates are kept as they are.
                /// </summary>
                private string m_szAtrId;
                private string m_szAtrValue;
                private JalrevikCQ.Definition.Attribute.ExtendedValue m_oAtrExtendedValue;
                #endregion

                #region Properties
                [DataMember]
                [XmlElement(ElementName = "AtrId", IsNullable = false, Type = typeof(string))]
                public string AtrId
                {
                    get { return m_szAtrId; }
                    set { m_szAtrId = value; }
                }

                [DataMember]
                [XmlElement(ElementName = "AtrValue", IsNullable = false, Type = typeof(string))]
                public string AtrValue
                {
                    get { return m_szAtrValue; }
                    set { m_szAtrValue = value; }
                }

                [DataMember]
                [XmlElement(ElementName = "AtrExtendedValue", IsNullable = false, Type = typeof(JalrevikCQ.Definition.Attribute.ExtendedValue))]
                public JalrevikCQ.Definition.Attribute.ExtendedValue AtrExtendedValue
                {
                    get { return m_oAtrExtendedValue; }
                    set { m_oAtrExtendedValue = value; }
                }
                #endregion

                #region Nested Type: ExtendedValue
                /// <summary>
                /// A nested ExtendedValue is written under the AtrExtendedValue element name with
                /// its parent's namespace, so this XmlRoot applies only when the type is serialized
                /// by itself.
                /// </summary>
                [Serializable()]
                [DataContract]
                [XmlRoot(ElementName = "ExtendedValue",
                    IsNullable = false,
                    Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/ExtendedValue/")]
                public class ExtendedValue
                {
                    #region Attributes

                    private string m_szContentType;
                    /// <summary>
                    /// The array is held by reference: the setter stores the caller's array, and
                    /// the getter hands it back.
                    /// </summary>
                    private byte[] m_abData;
                    #endregion

                    #region Properties
                    [DataMember]
                    [XmlElement(ElementName = "ContentType", IsNullable = false, Type = typeof(string))]
                    public string ContentType
                    {
                        get { return m_szContentType; }
                        set { m_szContentType = value; }
                    }

                    /// <summary>
                    /// XmlSerializer writes a byte array as base64 text inside the Data element.
                    /// With IsNullable false, a null array leaves the element out.
                    /// </summary>
                    [DataMember]
                    [XmlElement(ElementName = "Data", IsNullable = false, Type = typeof(byte[]))]
                    public byte[] Data
                    {
                        get { return m_abData; }
                        set { m_abData = value; }
                    }
                    #endregion

                    /// <summary>
                    /// The constructor sets nothing, so ContentType and Data stay null until the
                    /// caller assigns them.
                    /// </summary>
                    public ExtendedValue()
                    {
                    }
                }
                #endregion
                /// <summary>
                /// Each new Attribute gets an empty ExtendedValue whose members are null, so
                /// XmlSerializer writes an empty AtrExtendedValue element for it unless the caller
                /// replaces it with null.
                /// </summary>
                public Attribute()
                {
                    m_oAtrExtendedValue = new JalrevikCQ.Definition.Attribute.ExtendedValue();
                }
            }
            #endregion
        }
        #endregion

    }
}
