// Stand-in for the DocX library (Xceed.Words.NET), which no package registry here serves.
// It holds only what 080 DeployBC.GenerarInstructivo calls: open a .docx, replace text, add rows
// to its first table with text and alignment, save. It edits word/document.xml of the package.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Xceed.Words.NET
{
    public enum Alignment { left, center, right, both }

    public class DocX : IDisposable
    {
        internal static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private const string DocumentPart = "word/document.xml";
        private readonly string path;
        private readonly XDocument xml;

        private DocX(string path, XDocument xml)
        {
            this.path = path;
            this.xml = xml;
        }

        public static DocX Load(string filename)
        {
            using (ZipArchive zip = ZipFile.OpenRead(filename))
            using (Stream s = zip.GetEntry(DocumentPart).Open())
                return new DocX(filename, XDocument.Load(s));
        }

        public List<Table> Tables
        {
            get { return xml.Descendants(W + "tbl").Select(t => new Table(t)).ToList(); }
        }

        /// <summary>Replaces the text in each run of text (w:t) that holds it.</summary>
        public void ReplaceText(string searchValue, string newValue, bool trackChanges, RegexOptions options)
        {
            // The search text is matched only inside one run of text (w:t), so a phrase split over
            // several runs is left as it is, while DocX matches over the whole paragraph text;
            // trackChanges is ignored here, so no revision marks are written.
            Regex regex = new Regex(Regex.Escape(searchValue), options);
            foreach (XElement t in xml.Descendants(W + "t"))
                t.Value = regex.Replace(t.Value, (newValue ?? string.Empty).Replace("$", "$$"));
        }

        public void Save()
        {
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
            {
                zip.GetEntry(DocumentPart).Delete();
                using (Stream s = zip.CreateEntry(DocumentPart).Open())
                    xml.Save(s);
            }
        }

        public void Dispose()
        {
        }
    }

    public class Table
    {
        private readonly XElement tbl;

        internal Table(XElement tbl)
        {
            this.tbl = tbl;
        }

        /// <summary>Appends a copy of the last row with its text removed, and returns it.</summary>
        public Row InsertRow()
        {
            XElement last = tbl.Elements(DocX.W + "tr").Last();
            XElement row = new XElement(last);
            row.Descendants(DocX.W + "r").Remove();
            last.AddAfterSelf(row);
            return new Row(row);
        }
    }

    public class Row
    {
        private readonly XElement tr;

        internal Row(XElement tr)
        {
            this.tr = tr;
        }

        public List<Cell> Cells
        {
            get { return tr.Elements(DocX.W + "tc").Select(c => new Cell(c)).ToList(); }
        }
    }

    public class Cell
    {
        private readonly XElement tc;

        internal Cell(XElement tc)
        {
            this.tc = tc;
        }

        public List<Paragraph> Paragraphs
        {
            get
            {
                if (!tc.Elements(DocX.W + "p").Any())
                    tc.Add(new XElement(DocX.W + "p"));
                return tc.Elements(DocX.W + "p").Select(p => new Paragraph(p)).ToList();
            }
        }
    }

    public class Paragraph
    {
        private readonly XElement p;

        internal Paragraph(XElement p)
        {
            this.p = p;
        }

        public Alignment Alignment
        {
            get
            {
                XElement jc = p.Element(DocX.W + "pPr")?.Element(DocX.W + "jc");
                return jc == null ? Alignment.left : (Alignment)Enum.Parse(typeof(Alignment), (string)jc.Attribute(DocX.W + "val"));
            }
            set
            {
                XElement pPr = p.Element(DocX.W + "pPr");
                if (pPr == null)
                {
                    pPr = new XElement(DocX.W + "pPr");
                    p.AddFirst(pPr);
                }
                pPr.Elements(DocX.W + "jc").Remove();
                pPr.Add(new XElement(DocX.W + "jc", new XAttribute(DocX.W + "val", value.ToString())));
            }
        }

        public void InsertText(string value, bool trackChanges)
        {
            // trackChanges is ignored in this stub: the text always goes in as a plain run, while
            // DocX marks it as a tracked insertion when that flag is true.
            p.Add(new XElement(DocX.W + "r",
                new XElement(DocX.W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), value)));
        }
    }
}
