/*
 * Reads and writes the rpc-style SOAP 1.1 envelopes the port's handlers share: Call loads the
 * request and returns the call element, Arg reads its children, and exactly one of Answer or Fault
 * writes the response through Write. Message reduces an exception chain to its innermost text for
 * both answer paths.
 */
using System;
using System.Web;
using System.Xml;

namespace Jalrevik.SoapPort
{
    /// <summary>
    /// An rpc SOAP call as the port's clients send it: the Body's element names the operation, its
    /// children carry the arguments; the answer is "&lt;Op&gt;Response" holding Result, a fault on error.
    /// </summary>
    internal static class SoapRpc
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string MessageNs = "http://tempuri.org/message/";

        public static XmlElement Call(HttpContext context)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver the request document loads no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(context.Request.InputStream);
            // Whitespace and comment nodes are skipped; the first element child is taken as the
            // call, matched later by local name only.
            foreach (XmlNode node in doc.DocumentElement["Body", SoapNs].ChildNodes)
                if (node is XmlElement)
                    return (XmlElement)node;
            throw new ArgumentException("SOAP Body without a call");
        }

        public static string Arg(XmlElement call, string name)
        {
            // Matching ignores namespaces and takes the first child of that name; InnerText joins
            // all descendant text.
            foreach (XmlNode node in call.ChildNodes)
                if (node.LocalName == name)
                    return node.InnerText;
            return null;
        }

        public static void Answer(HttpContext context, string operation, string result)
        {
            Write(context, w =>
            {
                // The response element sits in the message namespace under prefix m; Result's text
                // is escaped by the writer.
                w.WriteStartElement("m", operation + "Response", MessageNs);
                w.WriteElementString("m", "Result", MessageNs, result);
                w.WriteEndElement();
            });
        }

        public static void Fault(HttpContext context, Exception ex)
        {
            // Set before anything is written, since headers go out ahead of the body.
            context.Response.StatusCode = 500;
            Write(context, w =>
            {
                w.WriteStartElement("soap", "Fault", SoapNs);
                // The soap prefix here resolves to the one declared on Envelope.
                w.WriteElementString("faultcode", "soap:Server");
                w.WriteElementString("faultstring", ex.Message);
                w.WriteEndElement();
            });
        }

        private static void Write(HttpContext context, Action<XmlWriter> body)
        {
            context.Response.ContentType = "text/xml; charset=utf-8";
            // UTF-8 without a byte-order mark, matching the charset in the content type.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) };
            // Disposing the writer closes the open elements' output and flushes it to the response
            // stream.
            using (XmlWriter w = XmlWriter.Create(context.Response.OutputStream, settings))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        /// <summary>The first cause's text (the database's message, not its wrappers').</summary>
        public static string Message(Exception ex)
        {
            // An exception without an inner one yields its own message.
            while (ex.InnerException != null)
                ex = ex.InnerException;
            return ex.Message;
        }
    }
}
