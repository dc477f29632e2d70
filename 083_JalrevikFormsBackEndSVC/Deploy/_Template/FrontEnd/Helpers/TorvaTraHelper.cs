using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace [NAMESPACE].Helpers
{
    /// <summary>The forms' client of the application's Web API (setting APIUrl), with the request's token.</summary>
    public class APIHelper
    {
        private string m_szToken;

        public APIHelper() { }

        public APIHelper(string pszToken)
        {
            m_szToken = pszToken;
        }

        private WebClient Client()
        {
            var client = new WebClient { BaseAddress = ConfigurationManager.AppSettings["APIUrl"], Encoding = Encoding.UTF8 };
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            if (!string.IsNullOrEmpty(m_szToken))
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + m_szToken;
            return client;
        }

        /// <summary>GETs the url for the transaction; the token the API gives the form comes back in pszToken.</summary>
        public string Get(string pszUrl, string pszTrxId, string pszGUID, ref string pszToken)
        {
            using (WebClient client = Client())
            {
                client.Headers["TrxId"] = pszTrxId;
                client.Headers["GUID"] = pszGUID;
                string result = client.DownloadString(pszUrl);
                pszToken = client.ResponseHeaders["Token"];
                return result;
            }
        }

        /// <summary>POSTs the JSON body to the url without waiting for its answer.</summary>
        public void PostAsync(string pszUrl, string pszJson)
        {
            Client().UploadStringAsync(new Uri(pszUrl, UriKind.Relative), "POST", pszJson);
        }
    }
}
