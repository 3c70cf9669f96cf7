/*
 * Writes tables, paragraphs, paragraph items, charts and auto shapes as WordprocessingML through
 * the shared m_writer, and adds chart parts, chart relationship parts and embedded workbooks to
 * m_archive. SerializeParagraph writes a paragraph's properties, then hands each item to
 * SerializeParagraphItem, which dispatches on EntityType to a type-specific writer. For charts,
 * SerializeChartGraphicData assigns a relationship ID and records the chart in ChartRelationId and
 * in one collection per owning story. It also calls SerializeChartElements, which builds the chart
 * part, its style parts and its workbook. SerializeChartRelation runs later and reads those
 * collections, so it only sees charts recorded before it runs.
 */
#region Using

using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using Syncfusion.Compression.Zip;
using System.Xml;
using Syncfusion.OfficeChart.Implementation.XmlSerialization.Charts;
using Syncfusion.OfficeChart.Implementation.Charts;
using Syncfusion.OfficeChart;
using Syncfusion.OfficeChart.Implementation;
using Syncfusion.DocIO.DLS;
using Syncfusion.OfficeChart.Implementation.XmlSerialization;

#endregion

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// WordDocument Serializer
    /// </summary>
    internal partial class DocxSerializator
    {
        #region Serialize
        /// <summary>
        /// Writes tblLook twice over: as a hexadecimal bitmask in val, and as one attribute per
        /// flag. The banding flags are inverted, so noHBand is "1" when banded rows are off.
        /// </summary>
        private void SerializeTableLook(WTable table)
        {
            // Each flag is kept as the string "0" or "1" so that it can go straight into both the
            // binary string and the attribute values.
            string isFirstRow = "0";
            string isLastRow = "0";
            string isFirstColumn = "0";
            string isLastColumn = "0";
            string noHBand = "0";
            string noVBand = "0";

            if (table.ApplyStyleForHeaderRow)
            {
                isFirstRow = "1";
            }

            if (table.ApplyStyleForLastRow)
            {
                isLastRow = "1";
            }

            if (table.ApplyStyleForFirstColumn)
            {
                isFirstColumn = "1";
            }

            if (table.ApplyStyleForLastColumn)
            {
                isLastColumn = "1";
            }

            // Inverted on purpose: the schema stores "no banding", so turning banded rows off sets
            // the bit.
            if (!table.ApplyStyleForBandedRows)
            {
                noHBand = "1";
            }

            if (!table.ApplyStyleForBandedColumns)
            {
                noVBand = "1";
            }


            string hexaValue;

            // The bit order is noVBand, noHBand, lastColumn, firstColumn, lastRow, firstRow,
            // followed by five zero bits. For example, header row on, banded rows on and
            // everything else off gives "100001" plus "00000", which is "10000100000".
            hexaValue = noVBand + noHBand + isLastColumn + isFirstColumn + isLastRow + isFirstRow + "00000";
            // Parses the 11-bit string as base 2 and formats it as uppercase hex padded to four
            // digits. "10000100000" is 1056, written as "0420". With all six bits set the value is
            // 2016, written as "07E0", so the result never needs more than four digits.
            hexaValue = String.Format("{0:X}", Convert.ToInt64(hexaValue, 2)).PadLeft(4, '0');

            m_writer.WriteStartElement("tblLook", WordSchema.WordProcessingSchema);
            m_writer.WriteAttributeString("w", "val", WordSchema.WordProcessingSchema, hexaValue);
            m_writer.WriteAttributeString("w", "firstRow", WordSchema.WordProcessingSchema, isFirstRow);
            m_writer.WriteAttributeString("w", "lastRow", WordSchema.WordProcessingSchema, isLastRow);
            m_writer.WriteAttributeString("w", "firstColumn", WordSchema.WordProcessingSchema, isFirstColumn);
            m_writer.WriteAttributeString("w", "lastColumn", WordSchema.WordProcessingSchema, isLastColumn);
            m_writer.WriteAttributeString("w", "noHBand", WordSchema.WordProcessingSchema, noHBand);
            m_writer.WriteAttributeString("w", "noVBand", WordSchema.WordProcessingSchema, noVBand);
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes tblGrid. When the table has a tracked grid change, a nested tblGridChange holds
        /// the earlier grid under a fresh change ID.
        /// </summary>
        private void SerializeTableGrid(WTable table)
        {
            m_writer.WriteStartElement("tblGrid", WordSchema.WordProcessingSchema);
            // The count check matters because SerializeGridColumns reads grid[0] without a guard,
            // so an empty grid would throw there.
            if (table.TableGrid.Count != 0)
            {
                SerializeGridColumns(table.TableGrid);
            }

            //Track table grid change.
            if (table.m_trackTableGrid != null && table.TrackTableGrid.Count != 0)
            {
                m_writer.WriteStartElement("tblGridChange", WordSchema.WordProcessingSchema);
                m_writer.WriteAttributeString("id", WordSchema.WordProcessingSchema, GetNextTChangeId());

                m_writer.WriteStartElement("tblGrid", WordSchema.WordProcessingSchema);
                SerializeGridColumns(table.TrackTableGrid);
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// The list holds cumulative column edge positions, and each gridCol width is the
        /// difference between two neighbouring entries, so n positions give n-1 columns. For
        /// example, [0, 1440, 2880.4] gives widths 1440 and 1440.4, written as 1440 and 1440. The
        /// list must have at least one entry, and a single entry writes no columns.
        /// </summary>
        private void SerializeGridColumns(List<float> grid)
        {
            float previousPosition = grid[0];
            float currentPosition = 0f;

            for (int i = 1, count = grid.Count; i < count; i++)
            {
                currentPosition = grid[i];
                SerializeGridColumn(currentPosition - previousPosition);
                previousPosition = currentPosition;
            }
        }
        private void SerializeGridColumn(float colWidth)
        {
            // Math.Round uses the default to-even rounding, so 1440.5 becomes 1440 and 1441.5
            // becomes 1442.
            int width = (int)Math.Round(colWidth);
            m_writer.WriteStartElement("gridCol", WordSchema.WordProcessingSchema);
            m_writer.WriteAttributeString("w", WordSchema.WordProcessingSchema, width.ToString());
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Throws ArgumentException, not ArgumentNullException, when the paragraph is null. This
        /// method modifies the paragraph model before writing it: it inserts breaks and splits text
        /// ranges.
        /// </summary>
        private void SerializeParagraph(WParagraph paragraph, bool isLastSection)
        {
            if (paragraph == null)
                throw new ArgumentException("Paragraph should not be null");
            // An empty paragraph marked RemoveEmpty is dropped from the output. The exception is
            // an empty paragraph that ends a section other than the last one: it is still written
            // as a bare paragraph whose pPr carries the section properties, so the section break
            // is kept.
            if (paragraph.Text == string.Empty && paragraph.RemoveEmpty)
            {
                if(!isLastSection && paragraph.IsEndOfSection)
                {
                    m_writer.WriteStartElement("w", "p", WordSchema.WordProcessingSchema);
                    m_writer.WriteStartElement("pPr", WordSchema.WordProcessingSchema);
                    WSection section = paragraph.OwnerTextBody.Owner as WSection;
                    // Section properties go out only when the owner really is a WSection and is
                    // followed by another section.
                    if (section != null && section.NextSibling != null)
                    {
                        SerializeSectionProperties(section);
                    }
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                }

                return;
            }
            // The PageBreakAfter and ColumnBreakAfter formats become actual break items inserted
            // into the paragraph, unless IsPageBreakNeedToBeSkipped says to skip them. They are
            // then written later as ordinary Break items.
            if (paragraph.ParagraphFormat.PageBreakAfter && !IsPageBreakNeedToBeSkipped(paragraph))
            {
                paragraph.InsertBreak(BreakType.PageBreak);
            }
            if (paragraph.ParagraphFormat.ColumnBreakAfter && !IsPageBreakNeedToBeSkipped(paragraph))
            {
                paragraph.InsertBreak(BreakType.ColumnBreak);
            }
            paragraph.SplitTextRange();
          

            m_writer.WriteStartElement("w", "p", WordSchema.WordProcessingSchema);
            m_writer.WriteStartElement("pPr", WordSchema.WordProcessingSchema);
            SerializeParagraphFormat(paragraph.ParagraphFormat, paragraph);
            m_writer.WriteEndElement();
            // A watermark is only considered when one exists and is not None. A picture watermark
            // also needs a picture. EnsureWatermark then decides whether this particular paragraph
            // carries it.
            Watermark watermark = m_document.Watermark;
            if (watermark != null && watermark.Type != WatermarkType.None && (!(watermark is PictureWatermark) || (watermark as PictureWatermark).Picture != null))
            {
                EnsureWatermark(paragraph);
            }
            // Items are written after pPr has been closed and before the paragraph element itself
            // is closed.
            SerializeParagraphItems(paragraph.Items);

            m_writer.WriteEndElement();
            // Bookmark ends flagged IsAfterParagraphMark at the front of BookMarkCollection are
            // written after the closing paragraph tag and then removed. The loop stops at the
            // first entry that does not match, so later entries stay queued.
            while (BookMarkCollection.Count > 0)
            {
                if (BookMarkCollection[0] is BookmarkEnd && (BookMarkCollection[0] as BookmarkEnd).IsAfterParagraphMark)
                {
                    BookmarkEnd end_bookmark = BookMarkCollection[0] as BookmarkEnd;
                    
                    // The flag is cleared only for the SerializeBookmarkEnd call and then
                    // restored, so the model keeps its original value.
                    end_bookmark.IsAfterParagraphMark = false;
                    SerializeBookmarkEnd(end_bookmark);
                    end_bookmark.IsAfterParagraphMark = true;
                    BookMarkCollection.Remove(end_bookmark);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Writes the document watermark into a header, at most once per header pass. The header is
        /// found either as the paragraph's own text body or through GetBaseEntity.
        /// </summary>
        private void EnsureWatermark(WParagraph paragraph)
        {
            HeaderFooter headerFooter = paragraph.OwnerTextBody is HeaderFooter ? paragraph.OwnerTextBody as HeaderFooter : GetBaseEntity(paragraph) as HeaderFooter;
            // Only the header's first paragraph qualifies.
            if (headerFooter != null && headerFooter.Paragraphs.Count > 0 && headerFooter.Paragraphs[0] == (paragraph))
            {
                // A paragraph whose text body sits inside a block content control is skipped.
                if (paragraph.OwnerTextBody.Owner.Owner == null || !(paragraph.OwnerTextBody.Owner.Owner is StructureDocumentTagBlock))
                {
                    // First-page, odd and even headers qualify; footers never get the watermark.
                    if (headerFooter.Type == HeaderFooterType.FirstPageHeader || headerFooter.Type == HeaderFooterType.OddHeader || headerFooter.Type == HeaderFooterType.EvenHeader)
                    {
                        if (headerFooter.WriteWatermark)
                        {
                            SerializeWatermark(headerFooter.Document.Watermark);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the ParagraphItem collection.
        /// </summary>
        /// <param name="paraItems"></param>
        private void SerializeParagraphItems(ParagraphItemCollection paraItems)
        {
            for (int iIndex = 0; iIndex < paraItems.Count; iIndex++)
            {
                ParagraphItem item = paraItems[iIndex];
                SerializeParagraphItem(item);
            }
        }

        /// <summary>
        /// SerializeTrackChange may open a revision wrapper element, and the returned flag makes
        /// sure it is closed after the item's own markup. Items that SkipItem or SkipDocxItem
        /// excludes produce no output at all, not even a wrapper.
        /// </summary>
        private void SerializeParagraphItem(ParagraphItem item)
        {
            if (SkipItem(item) || item.SkipDocxItem)
                return;

            bool hasTrackChangeWrapper = SerializeTrackChange(item);
            switch (item.EntityType)
            {
                case EntityType.Break:
                    Break itemBreak = item as Break;
                    // Column breaks are dropped when IsPageBreakNeedToBeSkipped says so; every
                    // other break type is always written.
                    if (itemBreak.BreakType != BreakType.ColumnBreak || !IsPageBreakNeedToBeSkipped(item))
                    {
                        // A line break whose text is a carriage return is written as a run holding
                        // an empty cr element, not through SerializeBreak.
                        if (itemBreak.BreakType == BreakType.LineBreak && itemBreak.TextRange.Text == ControlChar.CarriegeReturn)
                        {
                            m_writer.WriteStartElement("r", WordSchema.WordProcessingSchema);
                            m_writer.WriteStartElement("cr", WordSchema.WordProcessingSchema);
                            m_writer.WriteEndElement();
                            m_writer.WriteEndElement();
                        }
                        else
                            SerializeBreak(itemBreak);
                    }
                    break;
                case EntityType.BookmarkStart:
                    SerializeBookmarkStart(item as BookmarkStart);
                    break;
                case EntityType.BookmarkEnd:
                    SerializeBookmarkEnd(item as BookmarkEnd);
                    break;
                case EntityType.Picture:
                    SerializePicture(item as WPicture);
                    break;
                case EntityType.TOC:
                    serializeTableOfContents(item as TableOfContent);
                    break;
                case EntityType.FieldMark:
                    SerializeFieldMark(item as WFieldMark);
                    break;
                case EntityType.Symbol:
                    SerializeSymbol(item as WSymbol);
                    break;
                case EntityType.OleObject:
                    SerializeOleObject(item as WOleObject);
                    break;
                case EntityType.TextBox:
                    SerializeTextBox(item as WTextBox);
                    break;
                case EntityType.Shape:
                    // For a shape in a header or footer, the header type and the in-header flag
                    // are set for SerializeTextboxes to read. The flag is reset afterwards, but
                    // m_HeaderFooterType keeps its last value.
                    if (GetBaseEntity(item.OwnerParagraph) is HeaderFooter)
                    {
                        m_HeaderFooterType = (GetBaseEntity(item.OwnerParagraph) as HeaderFooter).Type;
                        m_IsAutoshapeTextboxInHeader = true;
                    }
                    WTextBoxCollection textBoxCollection = (item as ShapeObject).AutoShapeTextCollection;
                    SerializeTextboxes(textBoxCollection);
                    m_IsAutoshapeTextboxInHeader = false;
                    break;
                case EntityType.AutoShape:
                    SerializeAutoShape(item as Shape);
                    break;
                case EntityType.Chart:
                    // m_hasChart is set here and never cleared in this method, so it records that
                    // at least one chart was written.
                    m_hasChart = true;
                    SerializeChart(item as WChart);
                    break;
                case EntityType.Comment:
                    SerializeCommentReference(item as WComment);
                    break;
                case EntityType.CommentMark:
                    SerializeCommentMark(item as WCommentMark);
                    break;
                case EntityType.DropDownFormField:
                    SerializeDropDownFormField(item as WDropDownFormField);
                    break;
                case EntityType.TextFormField:
                    SerializeTextFormField(item as WTextFormField);
                    break;
                case EntityType.CheckBox:
                    SerializeCheckBoxField(item as WCheckBox);
                    break;
                case EntityType.SeqField:
                    SerializeSeqField(item as WSeqField);
                    break;
                case EntityType.Footnote:
                    SerializeFootEndnote(item as WFootnote);
                    break;
                case EntityType.Field:
                case EntityType.MergeField:
                    // Merge fields refresh their field marks first. Each field is pushed onto
                    // FieldStack before SerializeField runs.
                    if (item is WMergeField)
                        (item as WMergeField).UpdateFieldMarks();
                    FieldStack.Push(item as WField);
                    SerializeField(item as WField);
                    break;
                case EntityType.XmlParaItem:
                    SerializeXmlParagraphItem(item as XmlParagraphItem);
                    break;
                case EntityType.StructureDocumentTagInline:
                    SerializeStructureDocumentTagInline(item as StructureDocumentTagInline);
                    break;
                case EntityType.AbsoluteTab:
                    SerializeAbsoluteTab(item as WAbsoluteTab);
                    break;
                default:
                    // Any entity type not listed above is written as a text range.
                    SerializeTextRange(item);
                    break;
            }
            if (hasTrackChangeWrapper)
                m_writer.WriteEndElement();
        }
        /// <summary>
        /// Wraps the chart in a run carrying its character format and a drawing element. Floating
        /// charts go through the anchored picture writer; inline charts go through the inline
        /// writer.
        /// </summary>
        private void SerializeChart(WChart chart)
        {
            m_writer.WriteStartElement("r", WordSchema.WordProcessingSchema);
            SerializeCharactetFormat(chart.ParaItemCharFormat);
            m_writer.WriteStartElement("drawing", WordSchema.WordProcessingSchema);
            //To Serialize Inline and Absolute picture
            if (chart.WrapFormat.TextWrappingStyle != TextWrappingStyle.Inline)
            {
                SerializeAbsolutePicture(chart);
            }
            else
                SerializeInlinePicture(chart);
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the docPr element with a new ID, then records the chart under a new relationship
        /// ID and writes the graphic reference to that ID. The name falls back to the EntityType
        /// name, for example "Chart", when the chart has none. A title is written only when
        /// non-empty, but descr is written for any non-null text, even an empty string.
        /// </summary>
        private void SerializeChartGraphicData(WChart chart)
        {
            m_writer.WriteStartElement("wp", "docPr", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");

            int docPrID = GetNextDocPrID();
            m_writer.WriteAttributeString("id", docPrID.ToString());
            string name = "";
            if (chart.Name != null && chart.Name.Length > 0)
                name = chart.Name;
            else
                name = chart.EntityType.ToString();
            m_writer.WriteAttributeString("name", name);
            if (!string.IsNullOrEmpty(chart.Title))
            {
                m_writer.WriteAttributeString("title", chart.Title);
            }
            if (chart.AlternativeText != null)
            {
                m_writer.WriteAttributeString("descr", chart.AlternativeText);
            }
            if (!chart.Visible)
                m_writer.WriteAttributeString("hidden", "1");
            m_writer.WriteEndElement();

            // The relationship ID decides which story the chart is recorded under: header/footer,
            // footnote, endnote, comment or document body. Body charts are added without a
            // ContainsKey check, so a repeated ID there would throw.
            string relationID = GetNextRelationShipID();
            Entity entity = GetChartBaseEntity(chart);
            if (entity is HeaderFooter)
            {
                if (!HFChartCollection.ContainsKey(relationID))
                    HFChartCollection.Add(relationID, chart);
            }
            if (entity is WFootnote)
            {
                if ((entity as WFootnote).FootnoteType == FootnoteType.Footnote)
                {
                    if (!FootnoteChartCollection.ContainsKey(relationID))
                        FootnoteChartCollection.Add(relationID, chart);
                }
                else if ((entity as WFootnote).FootnoteType == FootnoteType.Endnote)
                {
                    if (!EndnoteChartCollection.ContainsKey(relationID))
                        EndnoteChartCollection.Add(relationID, chart);
                }
            }
            if (entity is WComment)
            {
                if (!CommentsChartCollection.ContainsKey(relationID))
                    CommentsChartCollection.Add(relationID, chart);
            }
            if (!(entity is HeaderFooter || entity is WFootnote || entity is WComment))
                DocumentChartCollection.Add(relationID, chart);

            // The chart part and workbook are built only outside Word 2003 XML output. The
            // graphicData reference below is written in both modes.
            if (!IsWord2003ML)
            {
                SerializeChartElements(chart, relationID);
            }
            m_writer.WriteStartElement("a", "graphic", WordSchema.DrawingSchema);
            m_writer.WriteStartElement("a", "graphicData", WordSchema.DrawingSchema);
            m_writer.WriteAttributeString("uri", WordSchema.ChartSchema);
            m_writer.WriteStartElement("c", "chart", WordSchema.ChartSchema);
            m_writer.WriteAttributeString("xmlns", "r", null, WordSchema.RelationshipSchema);
            m_writer.WriteAttributeString("id", WordSchema.RelationshipSchema, relationID);
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
            // ChartRelationId is the full list that SerializeChartRelation later filters.
            if (!ChartRelationId.ContainsKey(relationID))
                ChartRelationId.Add(relationID, chart);
        }

        /// <summary>
        /// Writes a document-level relationship only for charts recorded in none of the
        /// header/footer, footnote, endnote or comment collections. The target comes from the ID:
        /// "rId12" becomes "charts/chart12.xml", matching the part "word/charts/chart12.xml"
        /// created in SerializeChartElements.
        /// </summary>
        private void SerializeChartRelation(MemoryStream docRelStream)
        {
            string filename = string.Empty;
            foreach (string id in ChartRelationId.Keys)
            {
                if (!HFChartCollection.ContainsKey(id) && !FootnoteChartCollection.ContainsKey(id) &&
                    !EndnoteChartCollection.ContainsKey(id) && !CommentsChartCollection.ContainsKey(id))
                {
                        filename = "charts/chart" + id.Replace("rId", "") + ".xml";
                        string relationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
                        SerializeRelationShip(docRelStream, id, relationshipType, filename);
                }
            }
        }

        /// <summary>
        /// Builds every part of one chart. The chart stream is added to the archive empty and
        /// filled at the end, once all relation IDs are known. Style, colour-style and user-shape
        /// parts are copied from DocxProps, a workbook is embedded, and the chart's own .rels part
        /// is written. ChartRelations and the ID counter are per chart and are reset before
        /// returning.
        /// </summary>
        private void SerializeChartElements(WChart chart, string id)
        {
            ChartSerializator serializator = new ChartSerializator();
            Stream chartStream = new MemoryStream();
            string userShapesRelID = string.Empty;
            Dictionary<string, string> elementsPath = new Dictionary<string, string>();
            string path = "word/charts/chart" + id.Replace("rId", "") + ".xml";
            m_archive.AddItem(path, chartStream, false, FileAttributes.Archive);
            DictionaryEntry chartRelation = new DictionaryEntry();

            // Each DocxProps key matches at most one of the three suffixes, because
            // "/chartColorStyle" does not contain "/chartStyle". The text before the last '/'
            // becomes the part name: a key "x/chartStyle" is written as "word/charts/x.xml".
            foreach (string style in chart.DocxProps.Keys)
            {
                if (style.Contains("/chartStyle"))
                {
                    int styleIndex = style.LastIndexOf('/');
                    m_archive.AddItem("word/charts/" + style.Substring(0, styleIndex) + ".xml", chart.DocxProps[style], false, FileAttributes.Archive);
                    chartRelation.Key = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
                    chartRelation.Value = style.Substring(0, styleIndex) + ".xml";
                    // DictionaryEntry is a struct, so each Add stores a copy and reusing
                    // chartRelation for the next entry does not change earlier ones.
                    ChartRelations.Add(NextChartElementsRelationId(), chartRelation);
                }
                if (style.Contains("/chartColorStyle"))
                {
                    int styleIndex = style.LastIndexOf('/');
                    m_archive.AddItem("word/charts/" + style.Substring(0, styleIndex) + ".xml", chart.DocxProps[style], false, FileAttributes.Archive);
                    chartRelation.Key = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
                    chartRelation.Value = style.Substring(0, styleIndex) + ".xml";
                    ChartRelations.Add(NextChartElementsRelationId(), chartRelation);
                }
                // User-shape parts go under word/drawings with a "../drawings/" target. Only the
                // one named by chart.UserShapes is passed to the chart writer as "userShapes".
                if (style.Contains("/chartUserShapes"))
                {
                    int styleIndex = style.LastIndexOf('/');
                    m_archive.AddItem("word/drawings/" + style.Substring(0, styleIndex) + ".xml", chart.DocxProps[style], false, FileAttributes.Archive);
                    chartRelation.Key = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";
                    chartRelation.Value = "../drawings/" + style.Substring(0, styleIndex) + ".xml";
                    userShapesRelID = NextChartElementsRelationId();
                    ChartRelations.Add(userShapesRelID, chartRelation);
                    if (chart.UserShapes == style.Substring(0, styleIndex))
                        elementsPath.Add(userShapesRelID, "userShapes");
                }
            }

            Stream packageStream;
            string externalData = string.Empty;
            // The chart's own workbook stream is used when DocxProps holds it; otherwise a
            // workbook template embedded in this assembly is used. Either way, the embedded name
            // is built from the ID digits, so "rId12" ends in "12".
            if (!string.IsNullOrEmpty(chart.ExternalData) && chart.DocxProps.ContainsKey(chart.ExternalData))
            {
                packageStream = chart.DocxProps[chart.ExternalData];
            }
            else
            {
                string resourcePath = "Syncfusion.DocIO.Resources";
                Assembly assembly = Assembly.GetExecutingAssembly();
                packageStream = assembly.GetManifestResourceStream(resourcePath + @".ExcelTemplate.xlsx");
            }
            externalData = "Microsoft_Excel_Worksheet" + id.Replace("rId", "");

            ZipArchive archive = new ZipArchive();
            archive.Open(packageStream, true);
            // The active sheet part (ActiveSheetIndex+1, or sheet1 when the index is -1), the
            // shared strings and the styles are removed so they can be regenerated from the
            // chart's workbook data.
            archive.RemoveItem("xl/worksheets/sheet" + (chart.Workbook.ActiveSheetIndex != -1 ? chart.Workbook.ActiveSheetIndex + 1 : 1) + ".xml");
            archive.RemoveItem("xl/sharedStrings.xml");
            archive.RemoveItem("xl/styles.xml");
            MemoryStream styleStream = new MemoryStream();
            Dictionary<int, int> styles = chart.Workbook.DataHolder.SaveStyles(archive, styleStream);

            MemoryStream sheetStream = new MemoryStream();

            // Disposing each XmlWriter flushes it, so the stream is complete before it is added to
            // the package.
            using (XmlWriter sheetWriter = XmlWriter.Create(sheetStream))
            {
                this.SerializeWorksheet(sheetWriter, chart, sheetStream, styles);
            }

            if (chart.Workbook.ActiveSheetIndex != -1)
                archive.AddItem("xl/worksheets/sheet" + (chart.Workbook.ActiveSheetIndex + 1) + ".xml", sheetStream, true, FileAttributes.Archive);
            else
                archive.AddItem("xl/worksheets/sheet1.xml", sheetStream, true, FileAttributes.Archive);

            MemoryStream sharedStream = new MemoryStream();

            using (XmlWriter writer = XmlWriter.Create(sharedStream))
            {
                chart.Workbook.DataHolder.Serializator.SerializeSST(writer);
            }

            archive.AddItem("xl/sharedStrings.xml", sharedStream, true, FileAttributes.Archive);

            MemoryStream dataStream = new MemoryStream();
            // The rebuilt package is saved and embedded. A package relationship and an
            // "externalData" entry point the chart XML at it, with the userShapesRelID variable
            // reused for this ID.
            archive.Save(dataStream, false);
            m_archive.AddItem("word/embeddings/" + externalData + ".xlsx", dataStream, false, FileAttributes.Archive);
            chartRelation.Key = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package";
            chartRelation.Value = "../embeddings/" + externalData + ".xlsx";
            userShapesRelID = NextChartElementsRelationId();
            ChartRelations.Add(userShapesRelID, chartRelation);
            elementsPath.Add(userShapesRelID, "externalData");

            // The chart XML is written last, because it needs the finished elementsPath map of
            // relation IDs.
            using (XmlWriter chartwriter = XmlWriter.Create(chartStream))
            {
                serializator.SerializeChart(chartwriter, chart.OfficeChart as ChartImpl, string.Empty, elementsPath);
            }


            // For example, a chart with a style, a colour style and its workbook gets rId1, rId2
            // and rId3. Clearing ChartRelations and zeroing the counter makes the next chart start
            // again at rId1.
            SerializeChartElementRelations(ChartRelations, id);
            ChartRelations.Clear();
            m_chartElementsRelationId = 0;
            elementsPath.Clear();
            elementsPath = null;

        }

        private string NextChartElementsRelationId()
        {
            // Pre-increment, so the first call after a reset returns "rId1".
            return string.Format("rId{0}", (++m_chartElementsRelationId));
        }

        /// <summary>
        /// Writes the collected relations into "word/charts/_rels/chartN.xml.rels", with N taken
        /// from the chart's relationship ID. The writer is flushed before the stream is handed to
        /// the archive.
        /// </summary>
        private void SerializeChartElementRelations(Dictionary<string, DictionaryEntry> relations, string chartRelationId)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriter XmlWriter = CreateWriter(stream);

            XmlWriter.WriteStartElement("Relationships", WordSchema.RelationshipsSchema);

            foreach (string r in relations.Keys)
            {
                DictionaryEntry rel = relations[r];
                SerializeChartElementRelation(XmlWriter, r, rel.Key.ToString(), rel.Value.ToString());
            }

            XmlWriter.WriteEndElement();
            XmlWriter.Flush();

            string filename = "word/charts/_rels/chart" + chartRelationId.Replace("rId", "") + ".xml.rels";
            m_archive.AddItem(filename, stream, false, FileAttributes.Archive);

        }
        private void SerializeChartElementRelation(XmlWriter XmlWriter, string relationshipID, string relationshipType, string targetPath)
        {
            XmlWriter.WriteStartElement("Relationship");
            XmlWriter.WriteAttributeString("Id", relationshipID);
            XmlWriter.WriteAttributeString("Type", relationshipType);
            if (targetPath.EndsWith(".xltx") && string.Equals(relationshipType, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject"))
            {
                targetPath = "file:///" + targetPath;
                XmlWriter.WriteAttributeString("Target", targetPath.Replace(ControlChar.LineBreak, String.Empty));
                XmlWriter.WriteAttributeString("TargetMode", "External");
            }
            else
                XmlWriter.WriteAttributeString("Target", targetPath.Replace(@"\", "/").Replace(ControlChar.LineBreak, String.Empty));
            XmlWriter.WriteEndElement();
        }

        private void SerializeWorksheet(XmlWriter writer, WChart chart, Stream sheetStream, Dictionary<int, int> styles)
        {
            IWorksheets sheets = chart.Workbook.Worksheets;
            WorksheetImpl sheet = null;
            // When ActiveSheetIndex is -1 or not below the sheet count, the first sheet is used
            // instead. With no sheets at all, nothing is written.
            if (sheets.Count > 0)
                sheet = chart.Workbook.ActiveSheetIndex != -1 && sheets.Count > chart.Workbook.ActiveSheetIndex ? sheets[chart.Workbook.ActiveSheetIndex] as WorksheetImpl : sheets[0] as WorksheetImpl;

            // Writes the worksheet root with its namespace declarations, then the dimension, then
            // the sheet body through the workbook's own serializator.
            if (sheet != null)
            {
                writer.WriteStartElement("worksheet", WordSchema.SpreadMLSchemaUrl);
                writer.WriteAttributeString("xmlns", "r", null, WordSchema.RelationshipSchema);
                writer.WriteAttributeString("xmlns", "x14", null, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
                writer.WriteAttributeString("xmlns", "mc", null, WordSchema.MarkUpCoptatibilitySchema);

                SerializeDimensions(writer, sheet);

                chart.Workbook.DataHolder.Serializator.serializeSheet(writer, sheet, sheetStream, styles);

                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// The dimension element is written only when the first row and first column are positive
        /// and the last column is within the workbook's column limit; otherwise it is omitted.
        /// </summary>
        private void SerializeDimensions(XmlWriter writer, WorksheetImpl sheet)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (sheet.FirstRow > 0 &&
                sheet.FirstColumn > 0 &&
                sheet.LastColumn <= sheet.Workbook.MaxColumnCount)
            {
                writer.WriteStartElement("dimension");
                writer.WriteAttributeString("ref", sheet.UsedRange.AddressLocal);
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Writes one row for every index from FirstRow to LastRow inclusive, including rows with
        /// no content. When FirstRow is greater than LastRow, sheetData is written empty. The
        /// caller chooses the cell element name.
        /// </summary>
        public void SerializeSheetData(XmlWriter writer, WorksheetImpl sheet, string cellTag)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement("sheetData");

            for (int i = sheet.FirstRow, lastRow = sheet.LastRow; i <= lastRow; i++)
            {
                SerializeRow(writer, sheet, cellTag, i);
            }

            writer.WriteEndElement();
        }

        private void SerializeRow(XmlWriter writer, WorksheetImpl sheet, string cellTag, int row)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement("row");

            writer.WriteAttributeString("r", row.ToString());

            // The same span, first and last column joined by ':', is written on every row. For
            // example, columns 1 to 3 give "1:3" on each row, whatever that row holds.
            string spans = sheet.FirstColumn.ToString() + ':' + sheet.LastColumn;
            writer.WriteAttributeString("spans", spans);
            SerializeCells(writer, sheet, cellTag, row);

            writer.WriteEndElement();
        }

        private void SerializeCells(XmlWriter writer, WorksheetImpl sheet, string cellTag, int row)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Every column in the range is written for every row, so empty cells are emitted as
            // well.
            for (int i = sheet.FirstColumn; i <= sheet.LastColumn; i++)
            {
                SerializeCell(writer, sheet, cellTag, row, i);
            }
        }

        private void SerializeCell(XmlWriter writer, WorksheetImpl sheet, string cellTag, int row, int column)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement(cellTag);

            string name = sheet.Range[row, column].AddressLocal;
            writer.WriteAttributeString("r", name);
            // Value2 must not be null here, because GetType is called on it.
            object value = sheet[row, column].Value2;
            switch (value.GetType().Name)
            {
                case "String":
                    // Strings go into the shared string table. AddIncrease returns the entry's
                    // index, and the cell stores that index with t="s". Any other type is written
                    // with ToString.
                    int sstIndex = sheet.ParentWorkbook.InnerSST.AddIncrease(value.ToString());
                    writer.WriteAttributeString("t", "s");
                    writer.WriteElementString("v", sstIndex.ToString());
                    break;
                default:
                    writer.WriteElementString("v", sheet[row, column].Value2.ToString());
                    break;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an sst element whose uniqueCount is the number of dictionary entries and whose
        /// count comes from GetLabelSSTCount, followed by one si per entry in index order.
        /// </summary>
        private void SerializeSST(XmlWriter writer, WorksheetImpl sheet)
        {
            SSTDictionary dic = sheet.ParentWorkbook.InnerSST;
            writer.WriteStartElement("sst", WordSchema.SpreadMLSchemaUrl);
            int uniqueCount = dic.Count;
            int labelSSTCount = dic.GetLabelSSTCount();
            writer.WriteAttributeString("uniqueCount", uniqueCount.ToString());
            writer.WriteAttributeString("count", labelSSTCount.ToString());
            for (int index = 0; index < uniqueCount; index++)
            {
                object objContent = dic.GetSSTContentByIndex(index);
                SerializeStringItem(writer, objContent);
            }
        }

        /// <summary>
        /// Throws when the writer or the item is null. Any object is written as plain text through
        /// ToString, after ReplaceInvalidSurrogateCharacters.
        /// </summary>
        private void SerializeStringItem(XmlWriter writer, object objTextOrString)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (objTextOrString == null)
                throw new ArgumentNullException("text");
            writer.WriteStartElement("si");

            string text = objTextOrString.ToString();
            writer.WriteStartElement("t");
            writer.WriteString(ReplaceInvalidSurrogateCharacters(text));
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Auto shapes of Unknown type are skipped entirely.
        /// </summary>
        private void SerializeAutoShape(Shape shape)
        {
            if (shape.AutoShapeType == AutoShapeType.Unknown)
                return;

            m_writer.WriteStartElement("r", WordSchema.WordProcessingSchema);
            SerializeCharactetFormat(shape.ParaItemCharFormat);
            // A shape that is not a 2007 shape is wrapped in markup-compatibility
            // AlternateContent. The Choice, which requires wps, holds the DrawingML drawing, and
            // Fallback holds the output of SerializeFallbackShape. A 2007 shape gets only the
            // fallback markup.
            if (!shape.Is2007Shape)
            {
                m_writer.WriteStartElement("AlternateContent", WordSchema.MarkUpCoptatibilitySchema);
                m_writer.WriteStartElement("Choice", WordSchema.MarkUpCoptatibilitySchema);
                m_writer.WriteAttributeString("Requires", "wps");
                m_writer.WriteStartElement("drawing", WordSchema.WordProcessingSchema);

                //To Serialize Inline and Absolute picture
                if (shape.WrapFormat.TextWrappingStyle != TextWrappingStyle.Inline)
                    SerializeAbsolutePicture(shape);
                else
                    SerializeInlinePicture(shape);

                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
                m_writer.WriteStartElement("Fallback", WordSchema.MarkUpCoptatibilitySchema);
            }

            SerializeFallbackShape(shape);
            // Closes Fallback and then AlternateContent, in the reverse order they were opened,
            // before the run itself is closed.
            if (!shape.Is2007Shape)
            {
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }
            m_writer.WriteEndElement();
        }
        #endregion
    }
}
