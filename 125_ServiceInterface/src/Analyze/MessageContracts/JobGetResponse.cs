/*
 * Response messages for the analyze service. JobGetResponse carries either a path alone for
 * analyze jobs or a sensor reading with state, value, text and timestamp;
 * CatalogsTreeViewGetResponse carries the translated catalog tree.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ServiceInterface.Analyze.DataContracts;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.Analyze.MessageContracts
{
    [MessageContract]
    public class JobGetResponse : ResponseBase
    {
        /// <summary>
        /// With internal setters, only code in this assembly, such as AnalyzeService, fills these
        /// members; any member left unset keeps its default, such as DateTime.MinValue or 0.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public DateTime LastUpdated { get; internal set; }

        [MessageBodyMember(Order = 1)]
        public string Path { get; internal set; }

        [MessageBodyMember(Order = 2)]
        public int State { get; internal set; }

        [MessageBodyMember(Order = 3)]
        public float Value { get; internal set; }

        public override string GetDescripcion() => $"{nameof(JobGetResponse)}";
    }

    [MessageContract]
    public class CatalogsTreeViewGetResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<Catalog> Catalogs { get; set; }

        public override string GetDescripcion() => $"{nameof(CatalogsTreeViewGetResponse)}";
    }
}
