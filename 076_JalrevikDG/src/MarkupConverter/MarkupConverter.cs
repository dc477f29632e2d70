using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace MarkupConverter
{
    /// <summary>
    /// RTF to HTML for the documentation texts the business process service returns (activities,
    /// processes, profiles), read straight from the RTF (no WPF here): paragraphs, line breaks,
    /// tabs, bold, italic and underline, ANSI (\'hh) and Unicode (\uN) characters. Destinations
    /// that hold no text (font/colour tables, styles, pictures, \* groups) are skipped. Text that is
    /// not RTF is shown as it is, encoded.
    /// </summary>
    public class MarkupConverter
    {
        /// <summary>
        /// A control word naming one of these marks its whole group as skipped, so font names or
        /// colour tables never reach the HTML.
        /// </summary>
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer", "headerl", "headerr",
            "footerl", "footerr", "generator", "listtable", "listoverridetable", "rsidtbl", "themedata",
            "colorschememapping", "latentstyles", "datastore", "xmlnstbl", "fldinst", "filetbl", "revtbl"
        };

        private class State
        {
            /// <summary>
            /// Skip suppresses text and control words until the group that set it closes.
            /// </summary>
            public bool Bold, Italic, Underline, Skip;
            public int UnicodeSkip = 1;
            /// <summary>
            /// A shallow copy is enough because every field is a value type.
            /// </summary>
            public State Clone() { return (State)MemberwiseClone(); }
        }

        public string ConvertRtfToHtml(string rtfText)
        {
            // Null, empty or blank input gives an empty string, not an empty paragraph.
            if (string.IsNullOrWhiteSpace(rtfText))
                return string.Empty;
            // Input not starting with an RTF header is HTML-encoded, and each line break becomes
            // <br/>.
            if (!rtfText.TrimStart().StartsWith(@"{\rtf"))
                return HttpUtility.HtmlEncode(rtfText).Replace("\r\n", "<br/>").Replace("\n", "<br/>");

            Encoding ansi = GetEncoding(1252);
            StringBuilder html = new StringBuilder();
            StringBuilder paragraph = new StringBuilder();
            // Consecutive bytes are decoded together, because one 1252 string is built from the
            // whole run.
            List<byte> pendingBytes = new List<byte>();
            Stack<State> stack = new Stack<State>();
            State state = new State();
            // The tags already written into the current paragraph, compared with state to decide
            // what to open or close.
            State written = new State();
            int skipChars = 0;
            int i = 0;

            Action flushBytes = () =>
            {
                if (pendingBytes.Count == 0) return;
                string text = ansi.GetString(pendingBytes.ToArray());
                pendingBytes.Clear();
                Append(paragraph, text, state, written);
            };
            // Closing with an empty State ends every open tag, so each <p> holds balanced markup
            // and written starts clear for the next one.
            Action closeParagraph = () =>
            {
                flushBytes();
                Format(paragraph, new State(), written);
                // An empty paragraph becomes &nbsp;, so a blank line still takes height.
                html.Append("<p>").Append(paragraph.Length == 0 ? "&nbsp;" : paragraph.ToString()).Append("</p>");
                paragraph.Clear();
            };

            while (i < rtfText.Length)
            {
                char c = rtfText[i];
                if (c == '{' || c == '}')
                {
                    flushBytes();
                    if (c == '{') stack.Push(state.Clone());
                    else if (stack.Count > 0) state = stack.Pop();
                    i++;
                }
                else if (c == '\\' && i + 1 < rtfText.Length)
                {
                    char n = rtfText[i + 1];
                    if (n == '\'' && i + 3 < rtfText.Length)
                    {
                        // Two hex digits give one byte; anything else makes Convert.ToByte throw,
                        // which ends the conversion with that exception.
                        byte b = Convert.ToByte(rtfText.Substring(i + 2, 2), 16);
                        i += 4;
                        if (skipChars > 0) { skipChars--; continue; }
                        if (!state.Skip) pendingBytes.Add(b);
                    }
                    else if (!char.IsLetter(n))
                    {
                        i += 2;
                        // Only the current group is skipped, because the flag goes away with the
                        // State popped at its '}'.
                        if (n == '*') state.Skip = true;
                        else if (n == '\\' || n == '{' || n == '}') AddChar(ref skipChars, state, () => { flushBytes(); Append(paragraph, n.ToString(), state, written); });
                        else if (n == '~') AddChar(ref skipChars, state, () => { flushBytes(); Append(paragraph, "\u00a0", state, written); });
                        else if ((n == '\r' || n == '\n') && !state.Skip) closeParagraph();
                    }
                    else
                    {
                        // A control word is the run of letters after the backslash, and may be
                        // followed by an optional signed number.
                        int start = ++i;
                        while (i < rtfText.Length && char.IsLetter(rtfText[i])) i++;
                        string word = rtfText.Substring(start, i - start);
                        int paramStart = i;
                        if (i < rtfText.Length && rtfText[i] == '-') i++;
                        while (i < rtfText.Length && char.IsDigit(rtfText[i])) i++;
                        // A lone '-' with no digits gives no parameter. For example, "\b0" yields
                        // 0 and "\b" yields null.
                        int? param = i > paramStart && rtfText.Substring(paramStart, i - paramStart) != "-" ? int.Parse(rtfText.Substring(paramStart, i - paramStart)) : (int?)null;
                        // One space after a control word is its delimiter and is not text.
                        if (i < rtfText.Length && rtfText[i] == ' ') i++;
                        flushBytes();
                        if (SkippedDestinations.Contains(word)) { state.Skip = true; continue; }
                        // Inside a skipped group, control words such as \par do nothing.
                        if (state.Skip) continue;
                        switch (word)
                        {
                            case "par": closeParagraph(); break;
                            case "line": Append(paragraph, "\n", state, written); break;
                            case "tab": Append(paragraph, "\t", state, written); break;
                            case "b": state.Bold = param != 0; break;
                            case "i": state.Italic = param != 0; break;
                            case "ul": state.Underline = param != 0; break;
                            case "ulnone": state.Underline = false; break;
                            case "plain": state.Bold = state.Italic = state.Underline = false; break;
                            case "uc": state.UnicodeSkip = param ?? 1; break;
                            case "u":
                                Append(paragraph, ((char)(param < 0 ? param + 65536 : param ?? 0)).ToString(), state, written);
                                skipChars = state.UnicodeSkip;
                                break;
                        }
                    }
                }
                else if (c == '\r' || c == '\n')
                {
                    // Raw line breaks in RTF are layout only; paragraphs come from \par.
                    i++;
                }
                else
                {
                    i++;
                    if (skipChars > 0) { skipChars--; continue; }
                    if (state.Skip) continue;
                    // ASCII is added at once. A higher character goes through pendingBytes as a
                    // byte, the same way an \'hh escape does.
                    if (c < 128) { flushBytes(); Append(paragraph, c.ToString(), state, written); }
                    else pendingBytes.Add((byte)c);
                }
            }
            flushBytes();
            // Text after the last \par still becomes a paragraph, but a trailing empty one is not
            // added.
            if (paragraph.Length > 0)
                closeParagraph();
            return html.ToString();
        }

        private static void AddChar(ref int skipChars, State state, Action add)
        {
            if (skipChars > 0) { skipChars--; return; }
            if (!state.Skip) add();
        }

        /// <summary>Adds text in the given formatting, opening and closing tags where it changes.</summary>
        private static void Append(StringBuilder paragraph, string text, State state, State written)
        {
            Format(paragraph, state, written);
            // Encoding runs before the replacements, so the <br/> and &emsp; added here stay as
            // markup.
            paragraph.Append(HttpUtility.HtmlEncode(text).Replace("\n", "<br/>").Replace("\t", "&emsp;"));
        }

        private static void Format(StringBuilder paragraph, State state, State written)
        {
            // Tags close from the inside out (u, then i, then b) to keep the nesting valid. For
            // example, with <b><i> open and bold turning off, </i></b> is written and then <i> is
            // opened again.
            if (written.Underline && (!state.Underline || state.Italic != written.Italic || state.Bold != written.Bold)) { paragraph.Append("</u>"); written.Underline = false; }
            if (written.Italic && (!state.Italic || state.Bold != written.Bold)) { paragraph.Append("</i>"); written.Italic = false; }
            if (written.Bold && !state.Bold) { paragraph.Append("</b>"); written.Bold = false; }
            if (state.Bold && !written.Bold) { paragraph.Append("<b>"); written.Bold = true; }
            if (state.Italic && !written.Italic) { paragraph.Append("<i>"); written.Italic = true; }
            if (state.Underline && !written.Underline) { paragraph.Append("<u>"); written.Underline = true; }
        }

        private static Encoding GetEncoding(int codePage)
        {
            // If code page 1252 is unavailable, ISO-8859-1 is used instead.
            try { return Encoding.GetEncoding(codePage); }
            catch (Exception) { return Encoding.GetEncoding("iso-8859-1"); }
        }
    }
}
