/*
 * Turns a byte array into a string using one of five encodings. BinaryToString switches on the
 * upper-cased name of the EncodingType member and calls the matching System.Text.Encoding.
 * DataService uses UNICODE, which is UTF-16 little-endian.
 */
namespace RbtAnlEjec
{
    using System;
    using System.Text;

    public class Functions
    {
        public enum EncodingType
        {
            UNICODE,
            UTF7,
            UTF8,
            UTF32,
            ASCII
        }

        public string BinaryToString(byte[] oObjBinary, EncodingType oType)
        {
            string sResult;

            try
            {
                sResult = string.Empty;

                // A value outside the five named members, such as an integer cast to EncodingType,
                // yields a name no case matches and returns an empty string.
                switch (oType.ToString().ToUpper())
                {
                    case "UNICODE":
                        // A null array makes GetString throw ArgumentNullException, which is
                        // rethrown unchanged.
                        sResult = Encoding.Unicode.GetString(oObjBinary);
                        break;
                    case "UTF7":
                        sResult = Encoding.UTF7.GetString(oObjBinary);
                        break;
                    case "UTF8":
                        sResult = Encoding.UTF8.GetString(oObjBinary);
                        break;
                    case "UTF32":
                        sResult = Encoding.UTF32.GetString(oObjBinary);
                        break;
                    case "ASCII":
                        sResult = Encoding.ASCII.GetString(oObjBinary);
                        break;
                    default:
                        break;
                }

            }
            catch (Exception)
            {
                throw;
            }

            return sResult;
        }

    }
}
