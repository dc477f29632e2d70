/*
 * Checks that the command definition and connection string are both non-blank, then hands the
 * definition to DataBase.AddCommand as UTF-16 bytes.
 */
using System;
using System.Text;
using JALREVIK.BPMSuite.Services.RbtData;

namespace JALREVIK.BPMSuite.Services.RbtGenerator
{
    public class Engine
    {

        public static void AddCommand(string pCmdDefinition, string pCnnString)
        {
            // Strings that are only whitespace are rejected as well as null or empty ones.
            if (String.IsNullOrWhiteSpace(pCmdDefinition))
            {
                throw new Exception(@"El parametro 'pCmdDefinition' es nulo o vacio");
            }

            if (String.IsNullOrWhiteSpace(pCnnString))
            {
                throw new Exception(@"El parametro 'pCnnString' es nulo o vacio");
            }

            // Encoding.Unicode is UTF-16 little-endian, so each character becomes two bytes.
            DataBase.AddCommand(Encoding.Unicode.GetBytes(pCmdDefinition), pCnnString);
        }
    }
}
