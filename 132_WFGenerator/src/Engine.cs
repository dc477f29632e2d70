/*
 * Packs one command request into a WFCommand, serializes it to XML in memory and passes the bytes
 * to the WF_CG_AddCommand stored procedure through DataHelper. The caller's argument arrays arrive
 * as object arrays, and each element is cast to ItemMap, so any other element type throws
 * InvalidCastException.
 */
using System;
using System.Xml.Serialization;
using Elrevio.LorneZa.Helpers.Data;
using System.EnterpriseServices;
using System.IO;

namespace WFGenerator
{
    public interface IEngine
    {
        void AddCommand(Int32 TrxId, Int32 FncId, byte TipoEjecucion, object[] ArgsIn, object[] ArgsOut, object[] ArgsInOut, ref string Result);
    }

    public class WFCommand
    {
        public Int32 TrxId;
        public Int32 FncId;
        public byte TipoEjecucion;
        public ItemMap[] ArgsIn;
        public ItemMap[] ArgsOut;
        public ItemMap[] ArgsInOut;
        public string Result;
    }

    [Transaction(TransactionOption.NotSupported)]

    public class Engine : ServicedComponent, IEngine
    {
        public void AddCommand(Int32 TrxId, Int32 FncId, byte TipoEjecucion, object[] ArgsIn, object[] ArgsOut, object[] ArgsInOut, ref string Result)
        {
            WFCommand Cmd = new WFCommand();
            Cmd.TrxId = TrxId;
            Cmd.FncId = FncId;
            Cmd.TipoEjecucion = TipoEjecucion;
            // A null argument array throws NullReferenceException here, while an empty one simply
            // yields an empty ItemMap array.
            Cmd.ArgsIn = new ItemMap[ArgsIn.Length];
            for (int i = 0; i < Cmd.ArgsIn.Length; i++) Cmd.ArgsIn[i] = (ItemMap)ArgsIn[i];
            Cmd.ArgsOut = new ItemMap[ArgsOut.Length];
            for (int i = 0; i < Cmd.ArgsOut.Length; i++) Cmd.ArgsOut[i] = (ItemMap)ArgsOut[i];
            Cmd.ArgsInOut = new ItemMap[ArgsInOut.Length];
            for (int i = 0; i < Cmd.ArgsInOut.Length; i++) Cmd.ArgsInOut[i] = (ItemMap)ArgsInOut[i];
            // Result is passed by ref but only read; the method never assigns it, so the caller
            // gets its own value back unchanged.
            Cmd.Result = Result;

            MemoryStream mx = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(WFCommand));
            // XmlSerializer writes WFCommand's public fields, and each ItemMap's public WF and
            // Jalrevik properties.
            xs.Serialize(mx, Cmd);

            // MemoryStream.ToArray copies the whole buffer regardless of the stream position, so
            // no rewind is needed after Serialize.
            DataHelper.SPExecuteNonQuery("WF_CG_AddCommand", new object[] { mx.ToArray() });
        }

    }

}
