// Stand-in for the DevExpress rich-edit control: loads a .docx through the DocumentFormat.OpenXml
// package and gives its paragraphs as HTML.
using System.IO;
using System.Linq;
using System.Net;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { OpenXml }

    public class RichEditControl : System.IDisposable
    {
        public string HtmlText { get; private set; } = string.Empty;

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            using var document = WordprocessingDocument.Open(stream, false);
            var paragraphs = document.MainDocumentPart.Document.Body.Descendants<W.Paragraph>()
                .Select(p => "<p>" + WebUtility.HtmlEncode(string.Concat(p.Descendants<W.Text>().Select(t => t.Text))) + "</p>");
            HtmlText = "<html><body>" + string.Concat(paragraphs) + "</body></html>";
        }

        public void Dispose() { }
    }
}
