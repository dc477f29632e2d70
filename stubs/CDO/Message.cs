// Stand-in for Microsoft's Collaboration Data Objects (cdosys.dll, ProgID CDO.Message), a Windows
// COM component no registry serves. Only the members 064's SendMail script calls. With no SMTP
// server configured CDO drops the message into the SMTP pickup folder; so does this one: an .eml
// file in Message.PickupDirectory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CDO
{
    /// <summary> A mail message: addresses, subject, HTML body, fields; Send writes it as an .eml. </summary>
    public class Message
    {
        /// <summary> The SMTP pickup folder the message is dropped in. </summary>
        public static string PickupDirectory = "/var/spool/mailroot/Pickup";

        private readonly Fields _fields = new Fields();

        public string From { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }

        public Fields Fields
        {
            get { return _fields; }
        }

        public void Send()
        {
            var mail = new StringBuilder();
            Header(mail, "From", From);
            Header(mail, "To", To);
            Header(mail, "Cc", Cc);
            Header(mail, "Bcc", Bcc);
            Header(mail, "Subject", Subject);
            Header(mail, "Date", DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss zz00", CultureInfo.InvariantCulture));
            object importance = _fields.Value("urn:schemas:httpmail:importance");
            if (importance != null)
                Header(mail, "Importance", new[] { "low", "normal", "high" }[Convert.ToInt32(importance, CultureInfo.InvariantCulture)]);
            Header(mail, "MIME-Version", "1.0");
            Header(mail, "Content-Type", "text/html; charset=\"utf-8\"");
            mail.Append("\r\n").Append(HTMLBody);
            Directory.CreateDirectory(PickupDirectory);
            File.WriteAllText(Path.Combine(PickupDirectory, Guid.NewGuid().ToString("N") + ".eml"), mail.ToString(), new UTF8Encoding(false));
        }

        private static void Header(StringBuilder mail, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) mail.Append(name).Append(": ").Append(value).Append("\r\n");
        }
    }

    /// <summary> The message's fields by name; values set take effect on Update. </summary>
    public class Fields
    {
        private readonly Dictionary<string, object> _pending = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string name]
        {
            get { object v; return _pending.TryGetValue(name, out v) ? v : Value(name); }
            set { _pending[name] = value; }
        }

        public void Update()
        {
            foreach (var f in _pending) _values[f.Key] = f.Value;
            _pending.Clear();
        }

        internal object Value(string name)
        {
            object v;
            return _values.TryGetValue(name, out v) ? v : null;
        }
    }
}
