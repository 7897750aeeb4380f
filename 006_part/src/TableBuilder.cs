/*
 * Turns a TableDefinition into an OpenXml Table with a fixed layout. The table has one header row
 * taken from the column definitions, then one row for each entry in RowValues, and data cells are
 * paired with columns by index. Every cell gets its column's width in dxa (twentieths of a point)
 * and single black borders on all four sides. Heading cells also get the TableHeading paragraph
 * style and, unless the column says None, a justification. Paragraph properties are created on
 * demand by GetParagraphProperties.
 */
using System;
using System.Linq;
using CalneDor.DocGen.Core;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace CalneDor.DocGen.OpenXml
{
    internal class TableBuilder
    {
        /// <summary>
        /// Holds no fields, so one instance can build any number of tables.
        /// </summary>
        public Table BuildTable(TableDefinition tableDefinition)
        {
            if (tableDefinition == null)
                throw new ArgumentNullException(nameof(tableDefinition));

            Table table = new Table();
            TableProperties tableProperties = new TableProperties();
            table.AppendChild(tableProperties);

            // A fixed layout makes Word use the given cell widths instead of resizing columns to
            // fit their content.
            TableLayout tableLayout = new TableLayout() { Type = TableLayoutValues.Fixed };
            tableProperties.TableLayout = tableLayout;

            WriteHeadingRow(tableDefinition, table);
            WriteDataRows(tableDefinition, table);

            return table;
        }

        private void WriteHeadingRow(TableDefinition tableDefinition, Table table)
        {
            if (tableDefinition == null)
                throw new ArgumentNullException(nameof(tableDefinition));
            if (table == null)
                throw new ArgumentNullException(nameof(table));

            // A TableHeader element in the row properties marks this row to repeat at the top of
            // each page the table spans.
            TableRow headingRow = table.AppendChild(new TableRow());
            TableRowProperties tableRowProperties = new TableRowProperties();
            tableRowProperties.AppendChild(new TableHeader());
            headingRow.AppendChild(tableRowProperties);

            foreach (ColumnDefinition columnDefinitionItem in tableDefinition.ColumnDefinitions)
            {
                WriteHeadingCell(columnDefinitionItem, headingRow);
            }
        }

        private void WriteHeadingCell(ColumnDefinition columnDefinition, TableRow headingRow)
        {
            if (columnDefinition == null)
                throw new ArgumentNullException(nameof(columnDefinition));
            if (headingRow == null)
                throw new ArgumentNullException(nameof(headingRow));
            
            TableCell tableCell = headingRow.AppendChild(new TableCell());
            Paragraph paragraph = new Paragraph(new Run(new Text(columnDefinition.ColumnName)));
            tableCell.Append(paragraph);

            // Dxa is twentieths of a point, so a ColumnWidth of 1440 gives a one-inch cell.
            TableCellWidth cellWidth = new TableCellWidth()
            {
                Type = TableWidthUnitValues.Dxa,
                Width = new StringValue(columnDefinition.ColumnWidth.ToString())
            };
            // The cell properties must exist before ApplyStandardCellBorders, which looks them up
            // with GetFirstChild and adds borders inside them.
            tableCell.Append(new TableCellProperties(cellWidth));

            ApplyStandardCellBorders(tableCell);
            // The TableHeading id is set as given; nothing here adds that style to the document's
            // styles part.
            ApplyParagraphStyle(paragraph, "TableHeading");
            ApplyParagraphJustification(columnDefinition, paragraph);
        }

        private void WriteDataRows(TableDefinition tableDefinition, Table table)
        {
            if (tableDefinition == null)
                throw new ArgumentNullException(nameof(tableDefinition));
            if (table == null)
                throw new ArgumentNullException(nameof(table));

            foreach (var rowValues in tableDefinition.RowValues)
            {
                TableRow dataRow = table.AppendChild(new TableRow());

                // Loops over the row's own cells, pairing each with the column definition at the
                // same index, so a row needs no more cells than there are columns; a shorter row
                // just ends early.
                for (int columnIndex = 0; columnIndex < rowValues.Cells.Count; columnIndex++)
                {
                    ColumnDefinition columnDefinition = tableDefinition.ColumnDefinitions[columnIndex];
                    TableCell dataCell = dataRow.AppendChild(new TableCell());

                    TableCellWidth cellWidth = new TableCellWidth()
                    {
                        Type = TableWidthUnitValues.Dxa,
                        Width = new StringValue(columnDefinition.ColumnWidth.ToString())
                    };
                    dataCell.Append(new TableCellProperties(cellWidth));

                    ApplyStandardCellBorders(dataCell);

                    // Data cells get no paragraph style or justification, only width and borders.
                    dataCell.Append(new Paragraph(new Run(new Text(rowValues.Cells[columnIndex].Value))));
                }
            }
        }
        private void ApplyStandardCellBorders(TableCell tableCell)
        {
            if (tableCell == null)
                throw new ArgumentNullException(nameof(tableCell));

            // Hex RGB value for black.
            string borderColour = "000000";
            BorderValues borderWeight = BorderValues.Single;
            // Expects the caller to have already appended TableCellProperties, as both cell
            // writers do.
            TableCellProperties cellProperties = tableCell.GetFirstChild<TableCellProperties>();

            TableCellBorders borders = new TableCellBorders();
            cellProperties.AppendChild(borders);

            ApplyCellBorder(borders, new TopBorder(), borderWeight, borderColour);
            ApplyCellBorder(borders, new BottomBorder(), borderWeight, borderColour);
            ApplyCellBorder(borders, new LeftBorder(), borderWeight, borderColour);
            ApplyCellBorder(borders, new RightBorder(), borderWeight, borderColour);
        }

        /// <summary>
        /// BorderType is the shared base of the top, bottom, left and right border elements, so one
        /// method sets all four.
        /// </summary>
        private void ApplyCellBorder(TableCellBorders borders, BorderType border, BorderValues borderWeight, string colour)
        {
            border.Val = new EnumValue<BorderValues>(borderWeight);
            border.Color = colour;
            borders.AppendChild(border);
        }

        private void ApplyParagraphStyle(Paragraph paragraph, string styleId)
        {
            if (paragraph == null)
                throw new ArgumentNullException(nameof(paragraph));

            ParagraphProperties paragraphProperties = GetParagraphProperties(paragraph);
            ParagraphStyleId pPrId = new ParagraphStyleId() { Val = styleId };
            paragraphProperties.ParagraphStyleId = pPrId;
        }

        private void ApplyParagraphJustification(ColumnDefinition columnDefinition, Paragraph paragraph)
        {
            if (columnDefinition == null)
                throw new ArgumentNullException(nameof(columnDefinition));
            if (paragraph == null)
                throw new ArgumentNullException(nameof(paragraph));

            // None leaves the paragraph without a Justification element, so
            // GetRequiredJustification's None case is not reached from here.
            if (columnDefinition.ColumnJustification == ColumnJustifications.None)
                return;

            JustificationValues justification = GetRequiredJustification(columnDefinition.ColumnJustification);
            ParagraphProperties paragraphProperties = GetParagraphProperties(paragraph);

            var newJustification = new Justification { Val = justification };
            // Passing true means AddChild throws instead of silently failing if the element cannot
            // be placed.
            paragraphProperties.AddChild(newJustification, true);
        }

        /// <summary>
        /// Maps the column setting to the OpenXml value; Centre becomes Center, and None is treated
        /// as Left.
        /// </summary>
        private JustificationValues GetRequiredJustification(ColumnJustifications columnJustification)
        {
            switch (columnJustification)
            {
                case ColumnJustifications.Left:
                    return JustificationValues.Left;
                case ColumnJustifications.Centre:
                    return JustificationValues.Center;
                case ColumnJustifications.Right:
                    return JustificationValues.Right;
                case ColumnJustifications.None:
                    return JustificationValues.Left;
                default:
                    throw new ArgumentOutOfRangeException(nameof(columnJustification), "Logic error; unrecognised justification requested!");
            }
        }

        /// <summary>
        /// Returns the paragraph's existing properties, or creates them at the front, since
        /// paragraph properties must be the paragraph's first child.
        /// </summary>
        private ParagraphProperties GetParagraphProperties(Paragraph paragraph)
        {
            if (paragraph == null)
                throw new ArgumentNullException(nameof(paragraph));

            if (paragraph.Elements<ParagraphProperties>().Count() < 1)
            {
                paragraph.PrependChild<ParagraphProperties>(new ParagraphProperties());
            }

            return paragraph.Elements<ParagraphProperties>().First();
        }
    }
}
