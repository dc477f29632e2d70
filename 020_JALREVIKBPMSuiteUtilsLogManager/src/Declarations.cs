/*
 * Defines two plain data records, Error and Source, shaped for XmlSerializer, plus a constants
 * holder. Each record keeps its values in public double-underscore fields that carry the XML
 * element names. The same-named properties are XmlIgnore pass-throughs, so a serialized record
 * emits each value once, under the field's element name. There is no validation and no shared
 * state: callers fill the properties and hand the object to a serializer.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.Permissions;

namespace JALREVIK.BPMSuite.Utils.LogManager
{
    namespace Jalrevik.LogManager
    {
        /// <summary>
        /// XmlType renames the XML type to Error, which matters when the class appears as a member
        /// of another serialized type or in a generated schema; Serializable also lets runtime
        /// field-based serialization copy all six strings.
        /// </summary>
        [Serializable(), XmlType(TypeName = "Error")]
        public class Error
        {
            /// <summary>
            /// These fields are public because XmlSerializer reads only public members. With
            /// IsNullable false, a null value is left out of the XML entirely rather than written
            /// as an xsi:nil element, so a reader must treat a missing element as null. Qualified
            /// form puts each element in the type's namespace.
            /// </summary>
            [XmlElement(ElementName = "ErrId", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrId;
            [XmlElement(ElementName = "ErrDescription", IsNullable = false, Form = XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrDescription;
            [XmlElement(ElementName = "ErrSource", IsNullable = false, Form = XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrSource;
            /// <summary>
            /// Help context and last DLL error are held as text, not numbers, so the caller chooses
            /// their formatting and the XML carries them as xs:string.
            /// </summary>
            [XmlElement(ElementName = "ErrHelpContext", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrHelpContext;
            [XmlElement(ElementName = "ErrHelpFile", IsNullable = false, Form = XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrHelpFile;
            [XmlElement(ElementName = "ErrLastDllError", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __ErrLastDllError;
            /// <summary>
            /// XmlIgnore keeps the property from being serialized a second time next to its backing
            /// field, so renaming a property never changes the XML, while changing a field's
            /// ElementName does.
            /// </summary>
            [XmlIgnore()]
            public string ErrId
            {
                get
                {
                    // Nothing is converted, trimmed or defaulted, so null comes back as null.
                    return __ErrId;
                }

                set
                {
                    // The value is stored as given; an empty string serializes as an empty
                    // element, unlike null, which drops the element.
                    __ErrId = value;
                }
            }

            [XmlIgnore()]
            public string ErrDescription
            {
                get
                {
                    return __ErrDescription;
                }

                set
                {
                    __ErrDescription = value;
                }
            }

            [XmlIgnore()]
            public string ErrSource
            {
                get
                {
                    return __ErrSource;
                }

                set
                {
                    __ErrSource = value;
                }
            }

            [XmlIgnore()]
            public string ErrHelpContext
            {
                get
                {
                    return __ErrHelpContext;
                }

                set
                {
                    __ErrHelpContext = value;
                }
            }

            [XmlIgnore()]
            public string ErrHelpFile
            {
                get
                {
                    return __ErrHelpFile;
                }

                set
                {
                    __ErrHelpFile = value;
                }
            }

            [XmlIgnore()]
            public string ErrLastDllError
            {
                get
                {
                    return __ErrLastDllError;
                }

                set
                {
                    __ErrLastDllError = value;
                }
            }
        }

        /// <summary>
        /// Same field-plus-ignored-property layout as Error, holding a source identifier, its
        /// description and a transaction id; none of the three is checked for presence.
        /// </summary>
        [Serializable(), XmlType(TypeName = "Source")]
        public class Source
        {
            [XmlElement(ElementName = "SourceId", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __SourceId;
            [XmlElement(ElementName = "SourceDescription", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __SourceDescription;
            [XmlElement(ElementName = "TrxId", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string"), EditorBrowsable(EditorBrowsableState.Advanced)]
            public string __TrxId;
            [XmlIgnore()]
            public string SourceId
            {
                get
                {
                    return __SourceId;
                }

                set
                {
                    __SourceId = value;
                }
            }

            [XmlIgnore()]
            public string SourceDescription
            {
                get
                {
                    return __SourceDescription;
                }

                set
                {
                    __SourceDescription = value;
                }
            }

            [XmlIgnore()]
            public string TrxId
            {
                get
                {
                    return __TrxId;
                }

                set
                {
                    __TrxId = value;
                }
            }
        }

        /// <summary>
        /// StandardModule marks the class the way the Visual Basic compiler marks a Module, letting
        /// Visual Basic callers use its members without qualifying them by the class name.
        /// </summary>
        [StandardModule()]
        public sealed class Declarations
        {
            /// <summary>
            /// Being a const, its value is copied into calling assemblies at compile time, so
            /// changing it requires those callers to be rebuilt before they see the new value.
            /// </summary>
            public const string SchemaVersion = "";
        }
    }
}
