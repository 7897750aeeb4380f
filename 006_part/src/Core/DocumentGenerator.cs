/*
 * Builds a design version's document through an IDocumentBuilder in a fixed order: it initialises
 * the builder, writes a title block from the version summary, and then writes sections, tables and
 * a flattened artefact tree before saving everything to a file. Every section fetches its own data
 * by design version identifier as it goes, so the sections appear in the order of the calls in
 * GenerateDocument. Tables are always built in full and are then added straight after their
 * heading.
 */
using System.IO;
using System.Threading.Tasks;
using CalneDor.Core.Design;

namespace CalneDor.DocGen.Core
{
    /// <summary>
    /// Writes the document of a design version: its declarations, references, risks,
    /// data structures and artefacts.
    /// </summary>
    public class DocumentGenerator
    {
        /// <summary>
        /// Widths are in twentieths of a point, so 1800 is 90 points (1.25 inches) and WideColumn's
        /// 3600 is 180 points (2.5 inches).
        /// </summary>
        private const int NarrowColumn = 1800;
        private const int WideColumn = 3600;

        /// <summary>
        /// Supplied by the caller, who must also dispose of it, because nothing here disposes it.
        /// </summary>
        private readonly IDocumentBuilder _documentBuilder;

        public DocumentGenerator(IDocumentBuilder documentBuilder)
        {
            _documentBuilder = documentBuilder;
        }

        public async Task GenerateDocument(int designVersionId, string path)
        {
            // Runs before any content is added, because every later call writes into the builder.
            await _documentBuilder.InitialiseAsync();

            var summary = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(designVersionId);
            // For example, design "Billing" at major version 2 and minor version 1 gives the
            // heading "Billing 2.1".
            _documentBuilder.AddHeading(HeadingLevels.Heading1, $"{summary.DesignName} {summary.MajorVersion}.{summary.MinorVersion}");
            _documentBuilder.AddNormalParagraph($"Status: {summary.DesignVersionStatusName}");
            _documentBuilder.AddNormalParagraph(summary.CreationReason);

            AddSection("Requirements", (await RequirementEdit.GetRequirementEditAsync(designVersionId)).RequirementsDetails);
            await AddSupportingReferencesAsync(designVersionId);
            AddSection("Authentication", (await AuthenticationEdit.GetAuthenticationEditAsync(designVersionId)).AuthenticationDetails);
            AddSection("Authorisation", (await AuthorisationEdit.GetAuthorisationEditAsync(designVersionId)).AuthorisationDetails);
            AddSection("Security Categorisation", (await SecurityCategorisationEdit.GetSecurityCategorisationEditAsync(designVersionId)).SecurityCategorisationDetails);
            AddSection("Data Retention Policy", (await DataRetentionPolicyEdit.GetDataRetentionPolicyEditAsync(designVersionId)).DataRetentionPolicyDetails);
            await AddRisksAsync(designVersionId);
            await AddDataStructuresAsync(designVersionId);
            await AddArtefactsAsync(designVersionId);

            // FileMode.Create replaces any existing file at the path, and the using block closes
            // the stream once SaveToStream has finished.
            using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                await _documentBuilder.SaveToStream(fileStream);
            }
        }

        /// <summary>
        /// A level-2 heading followed by one normal paragraph holding the section's text as it is.
        /// </summary>
        private void AddSection(string heading, string text)
        {
            _documentBuilder.AddHeading(HeadingLevels.Heading2, heading);
            _documentBuilder.AddNormalParagraph(text);
        }

        private async Task AddSupportingReferencesAsync(int designVersionId)
        {
            // Both columns are wide. An empty reference list still adds the heading and a table
            // with no rows.
            var table = CreateTable(("Description", WideColumn), ("Link", WideColumn));
            foreach (var reference in await SupportingReferenceList.GetSupportingReferenceListAsync(designVersionId))
            {
                AddRow(table, reference.SupportingReferenceDescription, reference.SupportingReferenceLink);
            }

            _documentBuilder.AddHeading(HeadingLevels.Heading2, "Supporting References");
            _documentBuilder.AddTable(table);
        }

        private async Task AddRisksAsync(int designVersionId)
        {
            // One narrow title column and two wide text columns, 9000 twentieths of a point in
            // all.
            var table = CreateTable(("Risk", NarrowColumn), ("Description", WideColumn), ("Mitigation", WideColumn));
            foreach (var risk in await RiskDeclarationList.GetRiskDeclarationListAsync(designVersionId))
            {
                AddRow(table, risk.RiskTitle, risk.RiskDescription, risk.MitigationDescription);
            }

            _documentBuilder.AddHeading(HeadingLevels.Heading2, "Risks");
            _documentBuilder.AddTable(table);
        }

        private async Task AddDataStructuresAsync(int designVersionId)
        {
            // Added once, before the loop, so an empty list leaves this heading with nothing under
            // it.
            _documentBuilder.AddHeading(HeadingLevels.Heading2, "Data Structures");
            foreach (var dataStructureInfo in await DataStructureList.GetDataStructureListAsync(designVersionId))
            {
                // The list entry yields only the identifier, so the full structure with its fields
                // is fetched separately, one call per structure.
                var dataStructure = await DataStructureEdit.GetDataStructureAsync(dataStructureInfo.DataStructureId);
                var table = CreateTable(("Field", WideColumn), ("Data Type", NarrowColumn), ("Length", NarrowColumn), ("Required", NarrowColumn));
                foreach (var field in dataStructure.Fields)
                {
                    // Required shows as "Yes" or "No". The length comes from the field's display
                    // string as it is.
                    AddRow(table, field.FieldName, field.DataType.ToString(), field.DataLengthDisplayString, field.IsRequired ? "Yes" : "No");
                }

                _documentBuilder.AddHeading(HeadingLevels.Heading3, dataStructure.DataStructureName);
                _documentBuilder.AddTable(table);
            }
        }

        private async Task AddArtefactsAsync(int designVersionId)
        {
            var table = CreateTable(("Artefact", WideColumn), ("Type", NarrowColumn), ("Summary", WideColumn));
            // Starts at the tree's root nodes with no indent.
            AddArtefactRows(table, await ArtefactTree.GetArtefactTreeAsync(designVersionId), string.Empty);

            _documentBuilder.AddHeading(HeadingLevels.Heading2, "Artefacts");
            _documentBuilder.AddTable(table);
        }

        /// <summary>
        /// Flattens the tree depth-first, so each node's row comes straight before those of its
        /// descendants, and each level adds two spaces. For example, A with child B, which has
        /// child C, gives "A", "  B" and "    C".
        /// </summary>
        private static void AddArtefactRows(TableDefinition table, IArtefactTreeNodes nodes, string indent)
        {
            foreach (var node in nodes)
            {
                AddRow(table, indent + node.ArtefactName, node.ArtefactType.ToString(), node.ArtefactSummary);
                AddArtefactRows(table, node.Children, indent + "  ");
            }
        }

        private static TableDefinition CreateTable(params (string Name, int Width)[] columns)
        {
            var table = new TableDefinition();
            foreach (var column in columns)
            {
                // Every column is left-justified, whatever its content.
                table.ColumnDefinitions.Add(new ColumnDefinition { ColumnName = column.Name, ColumnWidth = column.Width, ColumnJustification = ColumnJustifications.Left });
            }

            return table;
        }

        /// <summary>
        /// Adds one cell per value, in order. The cell count is not checked against the number of
        /// columns.
        /// </summary>
        private static void AddRow(TableDefinition table, params string[] values)
        {
            var row = new TableRowValues();
            foreach (var value in values)
            {
                row.Cells.Add(new TableCellValue { Value = value });
            }

            table.RowValues.Add(row);
        }
    }
}
