using System;
using System.IO;
using System.Threading.Tasks;

namespace CalneDor.DocGen.Core
{
    /// <summary>
    /// Builds a document from headings, paragraphs and tables, then saves it.
    /// </summary>
    public interface IDocumentBuilder : IDisposable
    {
        Task InitialiseAsync();
        void AddHeading(HeadingLevels headingLevel, string headingText);
        void AddNormalParagraph(string paragraphText);
        void AddTable(TableDefinition tableDefinition);
        Task SaveToStream(Stream destinationStream);
    }
}
