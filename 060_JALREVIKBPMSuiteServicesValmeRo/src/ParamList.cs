/*
 * Ordered, string-keyed parameter bag built from a comma-separated name=value string. Names and
 * values are kept in two parallel lists at matching indexes.
 */
using System;
using System.Collections.Generic;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    public class ParamList
    {
        private List<string> m_lstParams = null;
        private List<string> m_lstValues = null;

        public ParamList()
        {
            this.m_lstParams = new List<string>();
            this.m_lstValues = new List<string>();
        }

        public string this[string paramId]
        {
            get
            { 
                int nIndex = this.m_lstParams.IndexOf(paramId);
                // A missing name and a stored null both read as an empty string, so callers never
                // receive null.
                return ((nIndex >= 0) ? ((this.m_lstValues[nIndex] != null) ? this.m_lstValues[nIndex] : string.Empty) : string.Empty);
            }
            set
            {
                int nIndex = this.m_lstParams.IndexOf(paramId);
                // Setting an existing name replaces its value in place, while a new name is
                // appended to both lists together so their indexes stay aligned.
                if (nIndex >= 0)
                    this.m_lstValues[nIndex] = value;
                else
                { 
                    this.m_lstParams.Add(paramId);
                    this.m_lstValues.Add(value);
                }
            }
        }

        /// <summary>
        /// Example: "TrxId=5,Lock=1" gives TrxId→"5" and Lock→"1". A repeated name keeps its last
        /// value, and "a=b=c" stores only "b". A piece with no '=', or a null input, makes the
        /// parse throw, and the catch returns null instead of a partial list.
        /// </summary>
        public static ParamList GetParamList(string paramList)
        { 
            ParamList tParams = null;
            string[] tList = null;

            try
            {
                tList = paramList.Split(',');
                if (tList.Length > 0)
                { 
                    tParams = new ParamList();
                    foreach (string item in tList)
                        tParams[item.Split('=')[0]] = item.Split('=')[1];
                }
            }
            catch 
            { 
                return null; 
            }
            return tParams;
        }
    }
}
