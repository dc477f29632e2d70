namespace DaltaLio.ValmeRo {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Lista de métodos del servicio.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PESI.InvokeMethodName", Namespace="http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo.Ser" +
        "vices")]
    internal enum PESIInvokeMethodName {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ActivityEnd = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttributeGetValue = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttributeGetValueEx = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttributeGetContentType = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttributeSetValue = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttributeSetValueEx = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstanceDelOne = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstanceLockUnlock = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PackageDelOne = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PackageGetOne = 9,
    }
}
