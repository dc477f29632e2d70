/*
 * Reversibly scrambles a string in one call: input not starting with Chr(1) is turned into hex
 * digits, each digit's code is raised by 8 and Chr(1) is prepended as a marker. Input that starts
 * with the marker is restored by skipping it, lowering each code by 8 and decoding hex pairs back
 * to characters. The helpers only convert between characters and two-digit hex text.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.InteropServices;

namespace JALREVIK.BPMSuite.Common.DorteRen
{
    [ProgId("JalrevikShieldData.Engine")]
    public class Engine
    {
        public static string ShieldData(string pszData)
        {
            int num;
            int num1;
            int num2;
            string str = string.Empty;
            string empty = string.Empty;
            char chr = Strings.Chr(1);
            // Mid is 1-based, so this tests the first character for the marker; an empty string
            // fails the test and encodes to Chr(1) alone.
            if (Operators.CompareString(Strings.Mid(pszData, 1, 1), chr.ToString(), false) != 0)
            {
                str = StringToHexadecimal(pszData);
                pszData = str;
                num = 8;
                num1 = 1;
                num2 = 1;
            }
            else
            {
                num = -8;
                num1 = 2;
                num2 = 2;
            }
            // Starting at 2 on the decode path skips the marker character.
            for (int i = num1; i <= Strings.Len(pszData); i++)
            {
                // Example: "A" gives hex "41"; '4' (52) and '1' (49) become 60 and 57, so encoding
                // yields Chr(1) + "<9", and decoding reverses the shift back to "41".
                empty = string.Concat(empty, Strings.Chr(Strings.Asc(Strings.Mid(pszData, i, 1)) + num));
            }
            if (num2 == 1)
            {
                str = string.Concat(Strings.Chr(1), empty);
            }
            else
            {
                // Decoding reads the restored hex text two digits at a time.
                pszData = HexadecimalToString(empty);
                str = pszData;
            }
            return str;
        }

        private static string StringToHexadecimal(string pszS)
        {
            string str = string.Empty;
            string empty = string.Empty;
            for (int i = 1; i <= Strings.Len(pszS); i++)
            {
                empty = Dec2Hex(Strings.Asc(Strings.Mid(pszS, i, 1)));
                str = string.Concat(str, FormatToHex(empty));
            }
            return str;
        }

        private static string HexadecimalToString(string pszH)
        {
            string str = string.Empty;
            for (int i = 1; i <= Strings.Len(pszH); i = i + 2)
            {
                str = string.Concat(str, Strings.Chr(Hex2Dec(Strings.Mid(pszH, i, 2))));
            }
            return str;
        }

        private static string Dec2Hex(long plX)
        {
            return Conversion.Hex(plX);
        }

        private static int Hex2Dec(string pszValue)
        {
            try
            {
                if (Operators.CompareString(Strings.Left(pszValue, 2), "&H", false) == 0)
                {
                    pszValue = pszValue ?? "";
                }
                if (Strings.InStr(1, pszValue, ".", CompareMethod.Text) != 0)
                {
                    // Keeps only the text before the first '.', dropping any fractional part.
                    pszValue = Strings.Left(pszValue, Strings.InStr(1, pszValue, ".", CompareMethod.Text) - 1);
                }
            }
            catch (Exception)
            {
                // A failure here makes the parse below return 0.
                pszValue = "0";
            }
            return Convert.ToInt32(pszValue, 16);
        }

        private static string FormatToHex(string pszVal)
        {
            // Pads one-digit values, such as 10 giving "A", to "0A" so that each character takes
            // two digits.
            if (Strings.Len(pszVal) != 1)
            {
                return pszVal;
            }
            else
            {
                return string.Concat("0", pszVal);
            }
        }
    }
}
