using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    /// <summary>
    /// Tipos de operador en la evaluacion de filtros
    /// </summary>
    [DataContract]
    public enum InstanceEvalOperatorType
    {

        /// <summary>
        /// equal
        /// Igual
        /// </summary>
        [EnumMember]
        Equal,

        /// <summary>
        /// mayor
        /// mayor que
        /// </summary>
        [EnumMember]
        Major,

        /// <summary>
        /// minor
        /// Menor que
        /// </summary>
        [EnumMember]
        Minor,

        /// <summary>
        /// HigherOrEqual
        /// Mayor o igual
        /// </summary>
        [EnumMember]
        HigherOrEqual,

        /// <summary>
        /// LessOrEqual
        /// Menor o igual
        /// </summary>
        [EnumMember]
        LessOrEqual,

        /// <summary>
        /// Unlike
        /// Distinto a..
        /// </summary>
        [EnumMember]
        Unlike,

        /// <summary>
        /// like
        /// LIKE  (ignorecase)
        /// </summary>
        [EnumMember]
        Like,

        /// <summary>
        /// LikeRight
        /// Es decir, solo busca ocurrencias por la izquierda.
        /// ej. =hola*
        /// </summary>
        [EnumMember]
        LikeRight,

        /// <summary>
        /// LikeLeft
        /// Es decir, solo busca ocurrencias por la derecha.
        /// ej. = *hola
        /// </summary>
        [EnumMember]
        LikeLeft,


        /// <summary>
        /// In
        /// Está dentro de una lista de valores. El valor siempre es separado por coma.
        /// </summary>
        [EnumMember]
        In





    };
    
}
