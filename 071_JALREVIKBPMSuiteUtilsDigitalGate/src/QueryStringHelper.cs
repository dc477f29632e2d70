/*
 * Reads, edits and rebuilds a query string that is carried, possibly encrypted, inside the
 * XMLQueryString parameter. The constructors take that text and a GUID key. DecodeQueryString
 * turns text marked with #CRY# into plain text through RapperEncode, and every method that reads
 * or edits the text calls it first. GetEncryptedQueryString re-encrypts the stored text, so the
 * next call decrypts it again.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace JALREVIK.BPMSuite.Utils.DigitalGate
{
    public class QueryStringHelper
    {
        NameValueCollection m_oQryString;
        JALREVIK.BPMSuite.Utils.Sessions.SessionManager m_oSession;
        string m_szGuid;
        string m_szQS;

        public QueryStringHelper()
        {
            m_oQryString = HttpContext.Current.Request.QueryString;
        }
        public QueryStringHelper(NameValueCollection poQueryString)
        {
            m_oQryString = poQueryString;
            // The GUID comes from the same collection here and serves as the decryption and
            // encryption key.
            m_szGuid = m_oQryString["GUID"];
            // A missing XMLQueryString becomes an empty string, which DecodeQueryString leaves
            // unchanged.
            m_szQS = m_oQryString["XMLQueryString"] != null ? m_oQryString["XMLQueryString"] : "";
            m_oSession = new Utils.Sessions.SessionManager();
            DecodeQueryString();
        }
        public QueryStringHelper(NameValueCollection poQueryString, string pszGuid)
        {
            m_oQryString = poQueryString;
            m_szGuid = pszGuid;
            m_szQS = m_oQryString["XMLQueryString"] != null ? m_oQryString["XMLQueryString"] : "";
            m_oSession = new Utils.Sessions.SessionManager();
            DecodeQueryString();
        }

        private void DecodeQueryString()
        {
            // Only text that begins with the marker is decrypted, and every marker occurrence is
            // removed first; once the text no longer starts with it, later calls do nothing.
            if (m_szQS != "" && m_szQS.StartsWith("#CRY#"))
            {
                m_szQS = m_szQS.Replace("#CRY#", "");
                m_szQS = RapperEncode.Decrypt(m_szQS, m_szGuid);
            }
        }

        public string AddParam(string pszParamId, string pszParamValue)
        {
            DecodeQueryString();
            // Removes any earlier pair with the same name and leaves a trailing "&": "?a=1"
            // becomes "?a=1&", then AddParam("b","2") gives "?a=1&b=2", which is stored back into
            // m_szQS.
            m_szQS = DeleteParam(pszParamId);
            // A "?" at index 0 needs nothing added, while text with no "?", such as "a=1&", gets
            // one prefixed.
            if (m_szQS.IndexOf("?") > 0)
            {
                m_szQS += "&";
            }
            else if (!m_szQS.Contains("?"))
            {
                m_szQS = "?" + m_szQS;
            }
            m_szQS = m_szQS + pszParamId + "=" + pszParamValue;
            return m_szQS;
        }

        public string DeleteParam(string pszParamId)
        {
            DecodeQueryString();
            string szNewQS = string.Empty;
            string szQS = m_szQS;
            if (szQS.StartsWith("&"))
            {
                szQS = szQS.Substring(1);
            }
            if (szQS.EndsWith("&"))
            {
                szQS = szQS.Substring(0, szQS.Length - 1);
            }
            foreach (string p_szPair in szQS.Split('&'))
            {
                // Matches the name exactly and case-sensitively; a leading "?" stays on the first
                // name, so "?a=1" does not match "a". An empty string keeps no pair.
                if (p_szPair != string.Empty && p_szPair.Split('=')[0] != pszParamId)
                {
                    szNewQS = szNewQS + p_szPair + "&";
                }
            }
            return szNewQS;
        }

        public string GetParam(string pszParamId)
        {
            DecodeQueryString();
            string szValor = string.Empty;
            string szQS = m_szQS;
            if (szQS.StartsWith("?"))
            {
                szQS = szQS.Substring(1);
            }
            if (szQS.StartsWith("&"))
            {
                szQS = szQS.Substring(1);
            }
            if (szQS.EndsWith("&"))
            {
                szQS = szQS.Substring(0, szQS.Length - 1);
            }
            // The last pair with the name wins, and a value containing "=" is cut at the first
            // "=", so "a=x=y" yields "x".
            foreach (string p_szPair in szQS.Split('&'))
            {
                string[] p_oPair = p_szPair.Split('=');
                if (p_oPair[0] == pszParamId && p_oPair.Length > 1)
                {
                    szValor = p_oPair[1];
                }
            }
            // An empty or absent value falls back to the raw collection, so "b=" reads the
            // request's own b parameter instead.
            if (szValor == "")
            {
                szValor = m_oQryString[pszParamId];
            }
            return szValor;
        }

        public int GetParamNum(string pszParamId)
        {
            DecodeQueryString();
            int iValor = 0;

            // A value that parses in neither the string nor the raw collection gives 0.
            if (int.TryParse(GetParam(pszParamId), out iValor))
            {
                iValor = int.Parse(GetParam(pszParamId));
            }
            else if (!int.TryParse(m_oQryString[pszParamId], out iValor))
            {
                iValor = 0;
            }
            return iValor;
        }

        public string GetEncryptedQueryString()
        {
            // Encrypts and marks the stored text only when it is not already marked; the result
            // stays in m_szQS and is URL-encoded under the key the constructors read.
            if (!m_szQS.StartsWith("#CRY#"))
            {
                m_szQS = m_szQS.Replace("#CRY#", "");
                m_szQS = RapperEncode.Encrypt(m_szQS, m_szGuid);
                m_szQS = "#CRY#" + m_szQS;
            }
            return "?XMLQueryString=" + HttpContext.Current.Server.UrlEncode(m_szQS);
        }
    }
}
