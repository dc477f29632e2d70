using System;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.EntityMethods
{
    /// <summary>
    /// The methods of one service as the control panel reads them (067 renames the DataSet XML of
    /// SVC_MT_* to Methods/Method), the sibling of EntityServices.Services.
    /// </summary>
    [Serializable]
    public class MethodCollection : System.Collections.ArrayList
    {
        public Method Add(Method obj)
        {
            base.Add(obj);
            return obj;
        }

        public new Method this[int index]
        {
            get { return (Method)base[index]; }
            set { base[index] = value; }
        }
    }

    [Serializable]
    [XmlRoot("Methods", IsNullable = false)]
    public class Methods
    {
        [XmlElement("Method", typeof(Method), IsNullable = false)]
        public MethodCollection __MethodCollection;

        [XmlIgnore]
        public MethodCollection MethodCollection
        {
            get
            {
                if (__MethodCollection == null)
                    __MethodCollection = new MethodCollection();
                return __MethodCollection;
            }
            set { __MethodCollection = value; }
        }
    }

    /// <summary>
    /// One row of SVC_MT_GetMethodsByService / SVC_MT_GellAllMethodsByState.
    /// </summary>
    [Serializable]
    [XmlType("Method")]
    public class Method
    {
        public short IDMethod { get; set; }
        public byte IDService { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
