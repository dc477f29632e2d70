/*
 * Defines an XML-serializable log record and static helpers that fill it from a Visual Basic
 * ErrObject, a System.Exception, or both, plus a module name. Each class keeps its XML content in
 * public double-underscore fields that carry the XmlElement attributes. The same-named wrapper
 * properties are marked XmlIgnore, so XmlSerializer writes each value once. For each int element,
 * a matching __xxxSpecified flag tells XmlSerializer whether to emit it, and the property setters
 * raise that flag. LogEntityHelper builds a LogEntity, copies ErrObject values by reflection
 * through the ErrorObject properties, copies three Exception members by hand, sets Module and
 * returns the record.
 */
namespace JALREVIK.BPMSuite.Common.Entities.LogEntity {
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/LogEntity.xsd", IsNullable=false, ElementName="LogEntity")]
    public class LogEntity {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ErrorObject), ElementName="ErrorObject", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tempuri.org/LogEntity.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ErrorObject __ErrorObject;

        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Exception), ElementName="Exception", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tempuri.org/LogEntity.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Exception __Exception;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Module", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Module;

        /// <summary>
        /// Reading this property on a new instance allocates an empty ErrorObject, so even a
        /// read-only access makes the element appear in serialized output. Assigning null clears it
        /// only until the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ErrorObject ErrorObject {
            get {
                if ((this.__ErrorObject == null)) {
                    this.__ErrorObject = new ErrorObject();
                }
                return __ErrorObject;
            }
            set {
                this.__ErrorObject = value;
            }
        }

        /// <summary>
        /// Uses the same lazy creation as ErrorObject. This namespace declares its own Exception
        /// class, so the unqualified name here means that class, not System.Exception.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Exception Exception {
            get {
                if ((this.__Exception == null)) {
                    this.__Exception = new Exception();
                }
                return __Exception;
            }
            set {
                this.__Exception = value;
            }
        }

        /// <summary>
        /// A plain pass-through with no lazy default; a null module leaves the Module element out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string Module {
            get {
                return __Module;
            }
            set {
                this.__Module = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ErrorObject", Namespace="http://tempuri.org/LogEntity.xsd")]
    public class ErrorObject {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Description", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Description;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Erl", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="int", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __Erl;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ErlSpecified;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="HelpContext", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="int", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __HelpContext;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __HelpContextSpecified;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="HelpFile", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __HelpFile;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="LastDllError", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="int", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __LastDllError;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __LastDllErrorSpecified;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Number", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="int", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __Number;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __NumberSpecified;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Source", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Source;

        [System.Xml.Serialization.XmlIgnore()]
        public string Description {
            get {
                return __Description;
            }
            set {
                this.__Description = value;
            }
        }
        
        /// <summary>
        /// Setting Erl, even to 0, marks it specified, so an Erl element with value 0 is written.
        /// Assigning __Erl directly leaves the flag untouched, and the element stays out unless the
        /// flag was already true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int Erl {
            get {
                return __Erl;
            }
            set {
                this.__Erl = value;
                this.__ErlSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int HelpContext {
            get {
                return __HelpContext;
            }
            set {
                this.__HelpContext = value;
                this.__HelpContextSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string HelpFile {
            get {
                return __HelpFile;
            }
            set {
                this.__HelpFile = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int LastDllError {
            get {
                return __LastDllError;
            }
            set {
                this.__LastDllError = value;
                this.__LastDllErrorSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int Number {
            get {
                return __Number;
            }
            set {
                this.__Number = value;
                this.__NumberSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string Source {
            get {
                return __Source;
            }
            set {
                this.__Source = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Exception", Namespace="http://tempuri.org/LogEntity.xsd")]
    public class Exception {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Message", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Message;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Source", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Source;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="StackTrace", Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false, DataType="string", Namespace="http://tempuri.org/LogEntity.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __StackTrace;

        [System.Xml.Serialization.XmlIgnore()]
        public string Message {
            get {
                return __Message;
            }
            set {
                this.__Message = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string Source {
            get {
                return __Source;
            }
            set {
                this.__Source = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string StackTrace {
            get {
                return __StackTrace;
            }
            set {
                this.__StackTrace = value;
            }
        }
    }
    /// <summary>
    /// The three Fill overloads share one pattern: build a new LogEntity, fill the parts whose
    /// inputs they take, set Module, and return the entity.
    /// </summary>
    public static class LogEntityHelper
    {
        public static LogEntity Fill(System.Exception exObj, Microsoft.VisualBasic.ErrObject errObj, string szModule)
        {
                LogEntity objLogEntity = new LogEntity();
                try
                {
        
                    // Copies every public ErrObject property whose name also exists on
                    // ErrorObject. Writing through the properties rather than the fields raises
                    // the Specified flags, so a copied int such as Number is emitted even when it
                    // is 0. The first read of objLogEntity.ErrorObject creates the child, so this
                    // overload always produces an ErrorObject element. A null errObj throws
                    // NullReferenceException at GetType, which the catch rethrows.
                    foreach (System.Reflection.PropertyInfo propInfo in errObj.GetType().GetProperties())
                    {
                        // GetProperty returns null when no public property has that name, and
                        // default(PropertyInfo) is null. The same lookup is repeated on the next
                        // line to get the property to set.
                        if (objLogEntity.ErrorObject.GetType().GetProperty(propInfo.Name) != default(System.Reflection.PropertyInfo))
                            objLogEntity.ErrorObject.GetType().GetProperty(propInfo.Name).SetValue(objLogEntity.ErrorObject, propInfo.GetValue(errObj, null), null);
                    }

                    // With a null exObj the Exception property is never read, so __Exception stays
                    // null and no Exception element is written.
                    if (exObj != null)
                    {
                        objLogEntity.Exception.Source = exObj.Source;
                        objLogEntity.Exception.Message = exObj.Message;
                        objLogEntity.Exception.StackTrace = exObj.StackTrace;
                    }

                    objLogEntity.Module = szModule;
        
                    return objLogEntity;
                }
                catch {
                    // A bare throw keeps the original stack trace; the caller gets the failure and
                    // no entity.
                    throw;
                }
                finally
                {
                    // The return value is already evaluated when finally runs, so clearing the
                    // local has no effect on the object the caller receives.
                    objLogEntity = null;
                }
        }

        /// <summary>
        /// Works the same as the first overload without the exception part. Because Exception is
        /// never read here, that element is left out of the XML.
        /// </summary>
        public static LogEntity Fill(Microsoft.VisualBasic.ErrObject errObj, string szModule)
        {
                LogEntity objLogEntity = new LogEntity();
                try
                {
        
                    foreach (System.Reflection.PropertyInfo propInfo in errObj.GetType().GetProperties())
                    {
                        if (objLogEntity.ErrorObject.GetType().GetProperty(propInfo.Name) != default(System.Reflection.PropertyInfo))
                            objLogEntity.ErrorObject.GetType().GetProperty(propInfo.Name).SetValue(objLogEntity.ErrorObject, propInfo.GetValue(errObj, null), null);
                    }

                    objLogEntity.Module = szModule;
        
                    return objLogEntity;
                }
                catch {
                    throw;
                }
                finally
                {
                    objLogEntity = null;
                }
        }

        /// <summary>
        /// Never touches ErrorObject, so __ErrorObject stays null and no ErrorObject element is
        /// serialized.
        /// </summary>
        public static LogEntity Fill(System.Exception exObj, string szModule)
        {
                LogEntity objLogEntity = new LogEntity();
                try
                {

                    if (exObj != null)
                    {
                        objLogEntity.Exception.Source = exObj.Source;
                        objLogEntity.Exception.Message = exObj.Message;
                        objLogEntity.Exception.StackTrace = exObj.StackTrace;
                    }

                    objLogEntity.Module = szModule;

                    return objLogEntity;
                }
                catch (System.Exception)
                {
                    // Unlike the other overloads, an exception raised while copying is swallowed.
                    // The entity is returned with whatever was filled before the failure. For
                    // example, if reading StackTrace threw, Source and Message would already be
                    // set while Module would still be null.
                    return objLogEntity;
                }
                finally
                {
                    objLogEntity = null;
                }
        }
    }

    public struct Declarations
    {
        /// <summary>
        /// Holds the same namespace string that the attributes above repeat as literals. Those
        /// attributes do not reference this constant, so changing it leaves the XML namespace
        /// unchanged.
        /// </summary>
        public const string SchemaVersion = "http://tempuri.org/LogEntity.xsd";
    }
}
