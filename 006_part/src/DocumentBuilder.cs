/*
 * Builds a Word document in memory from an embedded Normal.docx template and then copies it to a
 * caller's stream. InitialiseAsync opens the template read-only and clones it into a private
 * memory stream. It then removes the body's top-level paragraphs and makes sure a styles part
 * exists, so it must run before any Add method. The Add methods append headings, plain paragraphs
 * and tables to that body, and a heading style missing from the template is created as a bold
 * custom style on first use. SaveToStream comes last and leaves the builder unusable.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.DocGen.Core;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace CalneDor.DocGen.OpenXml
{
    public class DocumentBuilder : IDocumentBuilder, IDisposable
    {
        /// <summary>
        /// Set by SaveToStream as well as Dispose, so a Dispose after a save does nothing more.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Points at the editable clone backed by _documentStream, not at the read-only template.
        /// </summary>
        private WordprocessingDocument _document;
        private Body _body;
        private StyleDefinitionsPart _styleDefinitions;
        /// <summary>
        /// Memory stream the clone is saved into; this builder owns it and disposes it on save or
        /// Dispose.
        /// </summary>
        private Stream _documentStream;

        public DocumentBuilder()
        {
        }

        public Task InitialiseAsync()
        {
            // The name must match the embedded resource's manifest name exactly, including
            // namespace and folder.
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("CalneDor.DocGen.OpenXml.Templates.Normal.docx");
            _documentStream = new System.IO.MemoryStream();
            // Opened read-only so the embedded template is never changed; the editable Clone below
            // writes a full copy of the package into _documentStream.
            _document = WordprocessingDocument.Open(stream, false);
            _document = (WordprocessingDocument)_document.Clone(_documentStream, true);

            EnsureBodyExists();
            // Only top-level Paragraph elements go, so the template's section properties and any
            // tables stay in the body.
            DeleteParagraphs();

            // Runs after EnsureBodyExists, which guarantees the MainDocumentPart this method
            // reads.
            EnsureStyleDefinitionsPartExists();

            return Task.CompletedTask;
        }

        public void AddHeading(HeadingLevels headingLevel, string headingText)
        {
            // The enum member's name is the style id; a member named Heading1 would use the
            // template's paragraph style with id Heading1, or a newly made one.
            string styleName = headingLevel.ToString();
            var paragraph = AddStyledParagraph(styleName);
            paragraph.AppendChild(new Run()).AppendChild(new Text(headingText));
        }
        public void AddNormalParagraph(string paragraphText)
        {
            // No paragraph properties, so the text takes the document's default paragraph style.
            _body.AppendChild(new Paragraph()).AppendChild(new Run()).AppendChild(new Text(paragraphText));
        }

        public void AddTable(TableDefinition tableDefinition)
        {
            // TableBuilder keeps no state, so a new one per table is enough.
            TableBuilder tableBuilder = new TableBuilder();
            Table table = tableBuilder.BuildTable(tableDefinition);
            _body.AppendChild(table);
        }

        public async Task SaveToStream(Stream destinationStream)
        {
            // Starts at 1 so the loop reads at least once.
            int byteRead = 1;
            byte[] buffer = new byte[4096];
            // Disposing the package writes its parts into _documentStream; copying before this
            // would miss unsaved changes.
            _document.Dispose();
            _documentStream.Flush();
            // Rewind, since saving left the position at the end of the stream.
            _documentStream.Seek(0, SeekOrigin.Begin);
            while (byteRead > 0)
            {
                byteRead = await _documentStream.ReadAsync(buffer, 0, 4096);
                if (byteRead > 0)
                {
                    await destinationStream.WriteAsync(buffer, 0, byteRead);
                }
            }
            // Both the document and its stream are now closed, so one builder serves a single
            // save.
            _documentStream.Dispose();
            _isDisposed = true;
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                _document?.Dispose();
                _documentStream?.Dispose();
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Covers a template lacking a main part, a Document, or a Body; in each case _body ends up
        /// as a body inside the main document part.
        /// </summary>
        private void EnsureBodyExists()
        {
            MainDocumentPart mainPart;
            if (_document.MainDocumentPart == null)
            {
                mainPart = _document.AddMainDocumentPart();
                mainPart.Document = new Document();

                _body = mainPart.Document.AppendChild(new Body());
            }
            else
            {
                mainPart = _document.MainDocumentPart;
                if (mainPart.Document == null)
                {
                    mainPart.Document = new Document();
                    _body = mainPart.Document.AppendChild(new Body());
                }
                else
                {
                    _body = mainPart.Document.Body;
                    if (_body == null)
                    {
                        _body = mainPart.Document.AppendChild(new Body());
                    }
                }
            }
        }

        /// <summary>
        /// A new, empty Styles element is saved into a new part so that _styleDefinitions.Styles
        /// can be read by ContainsStyleId.
        /// </summary>
        private void EnsureStyleDefinitionsPartExists()
        {
            _styleDefinitions = _document.MainDocumentPart.StyleDefinitionsPart;
            if (_styleDefinitions == null)
            {
                _styleDefinitions = _document.MainDocumentPart.AddNewPart<StyleDefinitionsPart>();
                Styles styles = new Styles();
                styles.Save(_styleDefinitions);
            }
        }

        private void DeleteParagraphs()
        {
            foreach (Paragraph existingParagraph in _body.ChildElements.OfType<Paragraph>().ToList())
            {
                existingParagraph.Remove();
            }
        }

        /// <summary>
        /// Appends a paragraph, makes sure it has properties, creates the style if the styles part
        /// lacks it, then points the paragraph at that style id.
        /// </summary>
        private Paragraph AddStyledParagraph(string styleId)
        {
            Paragraph paragraph = _body.AppendChild(new Paragraph());
            if (paragraph.Elements<ParagraphProperties>().Count() < 1)
            {
                paragraph.PrependChild<ParagraphProperties>(new ParagraphProperties());
            }

            ParagraphProperties pPr = paragraph.Elements<ParagraphProperties>().First();
            // Only a paragraph-type style with the same id counts; a character style with that id
            // still causes a new paragraph style to be added.
            if (ContainsStyleId(styleId) == false)
            {
                AddStyle(styleId, styleId);
            }

            pPr.ParagraphStyleId = new ParagraphStyleId() { Val = styleId };

            return paragraph;
        }

        private bool ContainsStyleId(string styleId)
        {
            Styles styles = _styleDefinitions.Styles;
            // Short-circuits for a styles part with no Style elements, such as the one just
            // created in EnsureStyleDefinitionsPartExists.
            if (styles.Elements<Style>().Count() < 1)
            {
                return false;
            }

            var style = styles.Elements<Style>()
                .Where(st => (st.Type == StyleValues.Paragraph ? true : false) && (st.StyleId == styleId))
                .FirstOrDefault();
            return style != null;
        }

        /// <summary>
        /// The new style is based on Normal, and the paragraph after it falls back to Normal;
        /// FontSize is in half-points, so "24" gives 12pt bold text.
        /// </summary>
        private void AddStyle(string styleId, string styleName)
        {
            Styles styles = _styleDefinitions.Styles;

            Style style = new Style()
            {
                Type = StyleValues.Paragraph,
                StyleId = styleId,
                CustomStyle = true,
            };
            style.Append(new StyleName() { Val = styleName });
            style.Append(new BasedOn() { Val = "Normal" });
            style.Append(new NextParagraphStyle() { Val = "Normal" });

            StyleRunProperties styleRunProperties = new StyleRunProperties();
            styleRunProperties.Append(new Bold());
            styleRunProperties.Append(new FontSize() { Val = "24" });

            style.Append(styleRunProperties);

            styles.Append(style);
        }
    }
}
