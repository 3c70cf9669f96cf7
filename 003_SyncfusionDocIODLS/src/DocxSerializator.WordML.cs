/*
 * Writes the parts of a Word package as `pkg:part` elements into one XML document, all through the
 * shared `m_writer`. Each method opens a part, sets its `name` path and `contentType` (and
 * sometimes `padding` or `compression`), and adds either a `pkg:xmlData` child or a
 * `pkg:binaryData` child. XML content is copied from existing streams or produced by other
 * serializer methods; binary content is written as base64 text. Every method closes all the
 * elements it opens, so `m_writer` is back at the same depth afterwards. Chart output builds up
 * relations in `ChartRelations` and clears them after each chart, and `ImagesPath` stops an image
 * path from being written twice across calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Syncfusion.DocIO.DLS;
using System.IO;
using Syncfusion.OfficeChart.Implementation;
using Syncfusion.DocIO.ReaderWriter;
using Syncfusion.DocIO.ReaderWriter.Biff_Records;

namespace Syncfusion.DocIO.DLS
{
    internal partial class DocxSerializator
    {
        #region Serialization

        /// <summary>
        /// Serializes the word ML diagrams.
        /// </summary>
        private void SerializeWordMLDiagrams(Package package)
        {
            //Finds the diagrams content.
            PartContainer diagrams = package.FindPartContainer(@"word/diagrams/");
            // Each XML part in the diagrams container becomes one `pkg:part`, named by appending
            // the part's key to `/word/diagrams/`.
            foreach (KeyValuePair<string, Part> data in diagrams.XmlParts)
            {
                string key = data.Key;

                m_writer.WriteStartElement("pkg", "part", null);
                m_writer.WriteAttributeString("pkg", "name", null, @"/word/diagrams/" + key);
                // The content type comes from the first substring test that matches, checked in
                // the order shown. For example, `data1.xml` gets the diagramData type, and a key
                // containing both "drawing" and "data" gets the drawing type. A key that matches
                // none of the tests gets no `contentType` attribute.
                if (key.Contains("drawing"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.ms-office.drawingml.diagramDrawing+xml");
                }
                else if (key.Contains("data"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.drawingml.diagramData+xml");
                }
                else if (key.Contains("colors"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.drawingml.diagramColors+xml");
                }
                else if (key.Contains("quickStyle"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.drawingml.diagramStyle+xml");
                }
                else if (key.Contains("layout"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.drawingml.diagramLayout+xml");
                }

                // The `xmlData` element is always written, so a part with a null or empty stream
                // still appears, just with an empty `xmlData`.
                m_writer.WriteStartElement("pkg", @"xmlData", null);
                Stream dataStream = data.Value.DataStream;
                if (dataStream != null && dataStream.Length > 0)
                {
                    // The stream is rewound so the reader starts at the beginning even if the
                    // stream was read before.
                    dataStream.Position = 0;
                    XmlReader reader = XmlReader.Create(dataStream);

                    // Reads the first node, then skips over the XML declaration and any
                    // `mso-contentType` processing instruction. For a processing instruction,
                    // `reader.Name` is only its target, so the instruction is written again with
                    // its target and without its data.
                    reader.Read();
                    while (reader.NodeType == XmlNodeType.XmlDeclaration || reader.Name == "mso-contentType")
                    {
                        if (reader.Name == "mso-contentType")
                        {
                            m_writer.WriteRaw("<?" + reader.Name + " ?>");
                        }
                        reader.Read();
                    }
                    // `SkipWhitespaces` is called so that `WriteNode` starts at the node to be
                    // copied.
                    SkipWhitespaces(reader);
                    // Copies the current node and its whole subtree into the part. Passing false
                    // means default attributes from a schema or DTD are not added.
                    m_writer.WriteNode(reader, false);
                }
                // Closes `xmlData` first and then `part`, in the reverse order they were opened.
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Serializes the word ML ActiveX control.
        /// </summary>
        private void SerializeWordMLActiveXControl(Package package)
        {
            // ActiveX output comes in two passes: first the relationship parts, then the control
            // parts themselves.
            PartContainer controlContainer = package.FindPartContainer(@"word/activeX/");
            
            //Write activeX relation.
            foreach (KeyValuePair<string, Relations> rel in controlContainer.Relations)
            {
                // The id is reset on each loop pass, so every rels part holds exactly one
                // relationship, and its id is `rId1`.
                int id = 1;
                // Turns the rels key into the name of the binary target. For example,
                // `word/activeX/_rels/activeX1.xml.rels` becomes `activeX1`, and then
                // `activeX1.bin`.
                string controlKey = rel.Key.Replace("word/activeX/_rels/", "").Replace(".xml.rels", "") + ".bin";
                m_writer.WriteStartElement("pkg", "part", null);
                // The key is used as a package-relative path, so a leading slash is added to make
                // the part name.
                m_writer.WriteAttributeString("pkg", "name", null, @"/" + rel.Key);
                m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");
                m_writer.WriteStartElement("pkg", @"xmlData", null);
                m_writer.WriteStartElement("Relationships", @"http://schemas.openxmlformats.org/package/2006/relationships");
                // Writes the single relationship from the control's XML to its `.bin` file, using
                // the rels stream of this entry.
                SerializeRelationShip(rel.Value.DataStream, "rId" + id.ToString(), @"http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary", controlKey);
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }

            //Write activeX controls.
            foreach (KeyValuePair<string, Part> control in controlContainer.XmlParts)
            {
                m_writer.WriteStartElement("pkg", "part", null);
                m_writer.WriteAttributeString("pkg", "name", null, @"/word/activeX/" + control.Key);
                // Keys containing "xml" are copied as XML content; all other keys are treated as
                // binary and written as base64.
                if (control.Key.Contains("xml"))
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.ms-office.activeX+xml");
                    m_writer.WriteStartElement("pkg", @"xmlData", null);
                    Stream dataStream = control.Value.DataStream;
                    // This attribute has to be written directly after `xmlData` is opened. Once
                    // `WriteNode` adds content, attributes can no longer be added to `xmlData`.
                    m_writer.WriteAttributeString("pkg", "originalXmlEncoding", null, "no");
                    if (dataStream != null && dataStream.Length > 0)
                    {
                        // Rewinds the stream and skips the declaration the same way the diagram
                        // parts do before copying the root element.
                        dataStream.Position = 0;
                        XmlReader reader = XmlReader.Create(dataStream);

                        reader.Read();
                        while (reader.NodeType == XmlNodeType.XmlDeclaration || reader.Name == "mso-contentType")
                        {
                            if (reader.Name == "mso-contentType")
                            {
                                m_writer.WriteRaw("<?" + reader.Name + " ?>");
                            }
                            reader.Read();
                        }
                        SkipWhitespaces(reader);
                        m_writer.WriteNode(reader, false);
                    }
                    m_writer.WriteEndElement();
                }
                else
                {
                    m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.ms-office.activeX");
                    // The binary stream is cast to `MemoryStream`. `ToArray` returns the entire
                    // buffer, whatever the stream's current position is.
                    MemoryStream dataStream = (MemoryStream)control.Value.DataStream;
                    m_writer.WriteStartElement("pkg", @"binaryData", null);
                    byte[] bytes = dataStream.ToArray();
                    String bin = Convert.ToBase64String(bytes);
                    // Base64 output contains only characters that need no XML escaping, so it is
                    // written raw.
                    m_writer.WriteRaw(bin);
                    m_writer.WriteEndElement();
                }
                m_writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Serializes the word ML custom XML container.
        /// </summary>
        private void SerializeWordMLCustomXMLContainer(PartContainer customXMLContainer)
        {
            
            //Write customXML relation.
            foreach (KeyValuePair<string, Relations> rel in customXMLContainer.Relations)
            {
                // As with ActiveX, every relationship part is written with a single relationship,
                // `rId1`.
                int id = 1;
                string propsTarget = rel.Key;
                // Derives the props target from the rels key. For example,
                // `customXml/_rels/item1.xml.rels` becomes `item1.xml`, and inserting "Props" at
                // index 4 gives `itemProps1.xml`. This relies on the file name beginning with a
                // four-character prefix.
                propsTarget = propsTarget.Replace("customXml/_rels/", "").Replace(".rels", "").Insert(4, "Props");
                m_writer.WriteStartElement("pkg", "part", null);
                m_writer.WriteAttributeString("pkg", "name", null, @"/" + rel.Key);
                m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");
                // The rels parts for custom XML carry a padding of 256, while the data parts
                // written below use 32.
                m_writer.WriteAttributeString("pkg", "padding", null, "256");
                m_writer.WriteStartElement("pkg", @"xmlData", null);
                m_writer.WriteStartElement("Relationships", @"http://schemas.openxmlformats.org/package/2006/relationships");
                SerializeRelationShip(rel.Value.DataStream, "rId" + id.ToString(), @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps", propsTarget);
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }

            //Write customXML.
            foreach (KeyValuePair<string, Part> xmlPart in customXMLContainer.XmlParts)
            {
                m_writer.WriteStartElement("pkg", "part", null);
                m_writer.WriteAttributeString("pkg", "name", null, @"/customXml/" + xmlPart.Key);
                // Keys containing "itemProps" get the customXmlProperties content type. Any other
                // key, such as `item1.xml`, gets `application/xml`.
                m_writer.WriteAttributeString("pkg", "contentType", null, xmlPart.Key.Contains("itemProps") ? @"application/vnd.openxmlformats-officedocument.customXmlProperties+xml" : @"application/xml");
                m_writer.WriteAttributeString("pkg", "padding", null, "32");
                m_writer.WriteStartElement("pkg", @"xmlData", null);
                Stream dataStream = xmlPart.Value.DataStream;
                // As in the ActiveX parts, the attribute is written before any content is copied
                // into `xmlData`.
                m_writer.WriteAttributeString("pkg", "originalXmlEncoding", null, "no");
                if (dataStream != null && dataStream.Length > 0)
                {
                    dataStream.Position = 0;
                    XmlReader reader = XmlReader.Create(dataStream);

                    reader.Read();
                    while (reader.NodeType == XmlNodeType.XmlDeclaration || reader.Name == "mso-contentType")
                    {
                        if (reader.Name == "mso-contentType")
                        {
                            m_writer.WriteRaw("<?" + reader.Name + " ?>");
                        }
                        reader.Read();
                    }
                    SkipWhitespaces(reader);
                    m_writer.WriteNode(reader, false);
                }
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Serializes the word ML chart.
        /// </summary>
        /// <param name="Charts"></param>
        private void SerializeWordMLChart(Dictionary<string, WChart> Charts)
        {
            // Each dictionary entry is one chart. The key is the chart's relation id, such as
            // `rId5`, and it is used to build all of that chart's part names.
            foreach (KeyValuePair<string, WChart> chart in Charts)
                SerializeWordMLChartElements(chart.Value, chart.Key);
        }

        /// <summary>
        /// Writes one chart's supporting parts (style, color style, user shapes and embedded
        /// workbook), then the chart part itself, then its rels part. It builds relation ids in
        /// `ChartRelations` as it goes and resets them at the end.
        /// </summary>
        private void SerializeWordMLChartElements(WChart chart, string id)
        {
            // A new `ChartSerializator` is created for each chart and is used once, to write the
            // chart XML itself.
            Syncfusion.OfficeChart.Implementation.XmlSerialization.Charts.ChartSerializator converter =
                            new OfficeChart.Implementation.XmlSerialization.Charts.ChartSerializator();
            

            MemoryStream stream = new MemoryStream();

            // This variable holds the most recently allocated relation id. It is reused for both
            // user shapes and the external data relation.
            string chartUserShapesId = string.Empty;

            // Maps relation ids to the role names "userShapes" and "externalData". It is passed to
            // the chart serializer so the chart XML can point at those relations.
            Dictionary<string, string> customRelation = new Dictionary<string, string>();

            // For example, id `rId5` gives the part name `/word/charts/chart5.xml`.
            string chartUrl = "/word/charts/chart" + id.Replace("rId", "") + ".xml";
            {
                // `DictionaryEntry` is a struct, so every `Add` below stores a copy. That makes it
                // possible to reuse this one variable for each relation.
                System.Collections.DictionaryEntry pair = new System.Collections.DictionaryEntry();

                //Adding chart related parts
                foreach (string key in chart.DocxProps.Keys)
                {
                    //Writing chart style
                    if (key.Contains("chartUserContentType") && key.Contains("/chartStyle"))
                    {
                        // The text before the last '/' of the key becomes the part's base name.
                        // The `Contains` test has already made sure a slash is present.
                        int length = key.LastIndexOf('/');

                        this.m_writer.WriteStartElement("pkg", "part", null);

                        string partName = "/word/charts/" + key.Substring(0, length) + ".xml";
                        this.m_writer.WriteAttributeString("pkg", "name", null, partName);
                        this.m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.ms-office.chartstyle+xml");
                        this.m_writer.WriteStartElement("pkg", "xmlData", null);

                        Stream dataStream = chart.DocxProps[key];
                        if (dataStream != null && dataStream.Length > 0)
                        {
                            // The style XML is read through `CreateReader` and copied whole into
                            // `xmlData`.
                            XmlReader reader = this.CreateReader(dataStream);
                            this.m_writer.WriteNode(reader, false);
                        }

                        this.m_writer.WriteEndElement();
                        this.m_writer.WriteEndElement();

                        pair.Key = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
                        pair.Value = key.Substring(0, length) + ".xml";

                        // Records a chart-to-style relation under the next id.
                        // `SerializeWordMLChartElementRelations` writes it out later.
                        this.ChartRelations.Add(this.NextChartElementsRelationId(), pair);
                    }

                    //Writing chart color style
                    if (key.Contains("/chartColorStyle"))
                    {
                        // For example, a key `colors3/chartColorStyle` gives base name `colors3`
                        // and part `/word/charts/colors3.xml`. These tests are separate `if`
                        // statements, not `else if`, so a single key could match more than one of
                        // them.
                        int length = key.LastIndexOf('/');

                        this.m_writer.WriteStartElement("pkg", "part", null);

                        string partName = "/word/charts/" + key.Substring(0, length) + ".xml";
                        this.m_writer.WriteAttributeString("pkg", "name", null, partName);
                        this.m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.ms-office.chartcolorstyle+xml");
                        this.m_writer.WriteStartElement("pkg", "xmlData", null);

                        Stream dataStream = chart.DocxProps[key];
                        if (dataStream != null && dataStream.Length > 0)
                        {
                            XmlReader reader = this.CreateReader(dataStream);
                            this.m_writer.WriteNode(reader, false);
                        }

                        this.m_writer.WriteEndElement();
                        this.m_writer.WriteEndElement();

                        pair.Key = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
                        pair.Value = key.Substring(0, length) + ".xml";

                        this.ChartRelations.Add(this.NextChartElementsRelationId(), pair);
                    }

                    //Writing chart user shapes
                    if (key.Contains("/chartUserShapes"))
                    {
                        int length = key.LastIndexOf('/');

                        this.m_writer.WriteStartElement("pkg", "part", null);

                        // User shape parts go under `/word/drawings/`, not under the charts
                        // folder.
                        string partName = "/word/drawings/" + key.Substring(0, length) + ".xml";
                        this.m_writer.WriteAttributeString("pkg", "name", null, partName);
                        this.m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml");
                        this.m_writer.WriteStartElement("pkg", "xmlData", null);

                        Stream dataStream = chart.DocxProps[key];
                        if (dataStream != null && dataStream.Length > 0)
                        {
                            XmlReader reader = this.CreateReader(dataStream);
                            this.m_writer.WriteNode(reader, false);
                        }

                        this.m_writer.WriteEndElement();

                        this.m_writer.WriteEndElement();

                        pair.Key = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";
                        // The target is relative to `/word/charts/`, where the chart's rels part
                        // is stored, so it points up a level into the drawings folder.
                        pair.Value = "../drawings/" + key.Substring(0, length) + ".xml";

                        chartUserShapesId = this.NextChartElementsRelationId();
                        this.ChartRelations.Add(chartUserShapesId, pair);
                        // The "userShapes" role is given only to the user-shapes entry whose base
                        // name equals `chart.UserShapes`. `Dictionary.Add` throws if the same id
                        // is added twice.
                        if (chart.UserShapes == key.Substring(0, length))
                            customRelation.Add(chartUserShapesId, "userShapes");
                    }
                }

                //Writing chart external data

                Stream excelStream;
                string embeddingsFileName = string.Empty;
                // The workbook comes from the chart's own `DocxProps` stream when `ExternalData`
                // names a key that exists there. Otherwise the embedded `ExcelTemplate.xlsx`
                // resource is used, including when `ExternalData` is null or empty.
                if (!string.IsNullOrEmpty(chart.ExternalData))
                {
                    if (chart.DocxProps.ContainsKey(chart.ExternalData))
                        excelStream = chart.DocxProps[chart.ExternalData];
                    else
                    {

                        string packagePath = "Syncfusion.DocIO.Resources";
                        System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                        excelStream = executingAssembly.GetManifestResourceStream(packagePath + ".ExcelTemplate.xlsx");
                    }
                }
                else
                {

                    string packagePath = "Syncfusion.DocIO.Resources";
                    System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    excelStream = executingAssembly.GetManifestResourceStream(packagePath + ".ExcelTemplate.xlsx");
                }
                // For example, `rId5` gives `Microsoft_Excel_Worksheet5`. The same number links
                // the embedding to its chart.
                embeddingsFileName = "Microsoft_Excel_Worksheet" + id.Replace("rId", "");


                this.m_writer.WriteStartElement("pkg", "part", null);
                string extention;
                // The extension depends on the workbook version's name: `Excel97to2003` gives
                // `.xls`, and any other version gives `.xlsx`.
                if (chart.Workbook.Version.ToString() == "Excel97to2003")
                    extention = ".xls";
                else
                    extention = ".xlsx";
                string path = "/word/embeddings/" + embeddingsFileName + extention;
                this.m_writer.WriteAttributeString("pkg", "name", null, path);
                this.m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
                // The `compression` attribute is set to "store" for the embedded workbook.
                this.m_writer.WriteAttributeString("pkg", "compression", null, "store");
                this.m_writer.WriteStartElement("pkg", "binaryData", null);

                // The buffer is sized to the whole stream, and the stream is rewound so the read
                // starts at the first byte.
                byte[] bytes = new byte[excelStream.Length];
                excelStream.Position = 0;
                excelStream.Read(bytes, 0, bytes.Length);
                String base64Data = Convert.ToBase64String(bytes);
                this.m_writer.WriteRaw(base64Data);

                this.m_writer.WriteEndElement();
                this.m_writer.WriteEndElement();

                pair.Key = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package";
                pair.Value = "../embeddings/" + embeddingsFileName + extention;
                // Registers the relation to the embedded workbook and maps it to the
                // "externalData" role, so the chart serializer can refer to that id.
                chartUserShapesId = this.NextChartElementsRelationId();
                this.ChartRelations.Add(chartUserShapesId, pair);
                customRelation.Add(chartUserShapesId, "externalData");

                //Writing chart parts
                using (XmlWriter chartWriter = XmlWriter.Create(stream))
                {
                    this.m_writer.WriteStartElement("pkg", "part", null);
                    this.m_writer.WriteAttributeString("pkg", "name", null, chartUrl);
                    // `chartUrl` is always built under `/word/charts/`, so this check selects the
                    // chart content type.
                    this.m_writer.WriteAttributeString("pkg", "contentType", null, chartUrl.Contains("drawings") ? "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml" : "application/vnd.openxmlformats-officedocument.drawingml.chart+xml");
                    this.m_writer.WriteStartElement("pkg", "xmlData", null);

                    // The chart XML is written straight into `m_writer` inside `xmlData`. The
                    // `customRelation` ids collected above are handed over for the userShapes and
                    // externalData references.
                    converter.SerializeChart(this.m_writer, chart.OfficeChart as OfficeChart.Implementation.Charts.ChartImpl, string.Empty, customRelation);

                    this.m_writer.WriteEndElement();
                    this.m_writer.WriteEndElement();
                }

                //Serializing chart relations
                this.SerializeWordMLChartElementRelations(this.ChartRelations, id);

                // The clear and the id reset must come after the rels part is written. Otherwise
                // the next chart would carry over these relations and continue their numbering.
                this.ChartRelations.Clear();
                //Resetting relation id for next iteration
                this.m_chartElementsRelationId = 0;

                // The chart's role map is cleared and released.
                customRelation.Clear();
                customRelation = null;
            }
        }

        /// <summary>
        /// Serializes the word ML chart element relations.
        /// </summary>
        /// <param name="relations">
        /// Key is relation Id.
        /// Value is DictionaryEntry. Key of the dictionary entry is relation type,
        /// Value is relation target.
        /// </param>
        private void SerializeWordMLChartElementRelations(Dictionary<string, System.Collections.DictionaryEntry> relations, string chartRelationId)
        {
            MemoryStream stream = new MemoryStream();
            m_writer.WriteStartElement("pkg", "part", null);
            // Uses the same number as the chart part name, so `rId5` gives
            // `/word/charts/_rels/chart5.xml.rels`, matching `chart5.xml`.
            string partPath = "/word/charts/_rels/chart" + chartRelationId.Replace("rId", "") + ".xml.rels";
            m_writer.WriteAttributeString("pkg", "name", null, partPath);
            m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.openxmlformats-package.relationships+xml");
            m_writer.WriteStartElement("pkg", "xmlData", null);
            m_writer.WriteStartElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
            // Writes one relationship per entry, in dictionary enumeration order. Each uses the
            // entry's key as the id, the entry's `DictionaryEntry.Key` as the type and its `Value`
            // as the target.
            foreach (string key in relations.Keys)
            {
                System.Collections.DictionaryEntry pair = relations[key];
                SerializeChartElementRelation(m_writer, key, pair.Key.ToString(), pair.Value.ToString());
            }
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes the word ML OLE container.
        /// </summary>
        /// <param name="oleContainers"></param>
        private void SerializeWordMLOleContainer(Dictionary<string, Stream> oleContainers)
        {
            // Each key is a file name under `/word/embeddings/`. Each stream must be a
            // `MemoryStream`, because it is cast to one.
            foreach(KeyValuePair<string, Stream> oleContainer in oleContainers)
            {
                MemoryStream oleStream = (MemoryStream)oleContainer.Value;
                m_writer.WriteStartElement("pkg", "part", null);
                string oleInFs = "/word/embeddings/" + oleContainer.Key;
                m_writer.WriteAttributeString("pkg", "name", null, oleInFs);

                m_writer.WriteAttributeString("pkg", "contentType", null, "application/vnd.openxmlformats-officedocument.oleObject");

                m_writer.WriteStartElement("pkg", "binaryData", null);
                // `ToArray` copies the whole buffer, and that buffer is written as base64 text
                // inside `binaryData`.
                byte[] bytes = oleStream.ToArray();
                String bin = Convert.ToBase64String(bytes);
                m_writer.WriteRaw(bin);

                m_writer.WriteEndElement();

                m_writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Serializes the word ML images.
        /// </summary>
        /// <param name="imageCollection"></param>
        private void SerializeWordMLImages(Dictionary<string, ImageRecord> imageCollection)
        {
            // Images are keyed by id. A record is written only if its computed path has not
            // already been written.
            foreach (string imageKey in imageCollection.Keys)
            {
                ImageRecord imageRecord = imageCollection[imageKey];
                string path = "";
                string extension = "";
                // A null record is given a default path, but no part is written for it.
                if (imageRecord == null)
                {
                    path = "/word/media/image0.jpeg";
                    extension = "jpeg";
                }
                else
                {
                    // The starting extension depends only on `IsMetafile`. It is then replaced by
                    // the first `ImageFormat` that matches, and stays as it is if none match. For
                    // example, a non-metafile PNG gives "png", and a `MemoryBmp` gives "bmp".
                    extension = (!imageRecord.IsMetafile) ? "jpeg" : "wmf";
                    if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                    {
                        extension = "bmp";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf))
                    {
                        extension = "emf";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif))
                    {
                        extension = "exif";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                    {
                        extension = "gif";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                    {
                        extension = "ico";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    {
                        extension = "jpeg";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
                    {
                        extension = "bmp";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        extension = "png";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
                    {
                        extension = "tif";
                    }
                    else if (imageRecord.ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
                    {
                        extension = "wmf";
                    }
                    // For example, image id 7 with extension "png" gives `/word/media/image7.png`.
                    path = "/word/media/image" + imageRecord.ImageId + "." + extension;
                    // `ImagesPath` keeps its entries between calls, so images with the same id and
                    // extension are written only once for the whole package.
                    if (!ImagesPath.Contains(path))
                    {
                        ImagesPath.Add(path); 
                        m_writer.WriteStartElement("pkg", "part", null);
                        m_writer.WriteAttributeString("pkg", "name", null, path);
                        // The content type is built from the extension, for example `image/tif` or
                        // `image/emf`.
                        m_writer.WriteAttributeString("pkg", "contentType", null, @"image/" + extension);
                        m_writer.WriteAttributeString("pkg", "compression", null, "store");

                        m_writer.WriteStartElement("pkg", "binaryData", null);
                        byte[] bytes = imageRecord.ImageBytes;
                        String base64Data = Convert.ToBase64String(bytes);
                        m_writer.WriteRaw(base64Data);
                        m_writer.WriteEndElement();

                        m_writer.WriteEndElement();
                    }
                }
                
            }
        }

        /// <summary>
        /// Inserts the general relations.
        /// </summary>
        private void SerializeWordMLGeneralRelation()
        {
            // Writes the package-level rels part with padding 512. `SerializeGeneralRelations`
            // supplies its content inside `xmlData`.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/_rels/.rels");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");
            m_writer.WriteAttributeString("pkg", "padding", null, "512");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeGeneralRelations();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the Word Document relations.
        /// </summary>
        private void SerializeWordMLDocumentRelation()
        {
            // Writes the main document's rels part with padding 256. `SerializeDocumentRelations`
            // supplies the relationships.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/_rels/document.xml.rels");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");
            m_writer.WriteAttributeString("pkg", "padding", null, "256");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeDocumentRelations();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();

        }

        /// <summary>
        /// Inserts the themes.
        /// </summary>
        private void SerializeWordMLThemes()
        {
            // The theme is always written as the single part `theme1.xml`.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/theme/theme1.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.theme+xml");

            m_writer.WriteStartElement("pkg", @"xmlData", null);
            // The document's own themes are used only when `DocHasThemes` is set and `Themes` is
            // not null; otherwise the default theme is written.
            if (m_document.DocHasThemes && m_document.Themes != null)
                SerializeThemes();
            else
                SerializeDefaultThemes();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the settings.
        /// </summary>
        private void SerializeWordMLSettings()
        {
            // Wraps the output of `SerializeSettings` as the settings part.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/settings.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeSettings();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the numbering relations.
        /// </summary>
        private void SerializeWordMLNumberingsRelation()
        {
            // Wraps the output of `SerializeNumberingsRelation` as the rels part for numbering.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/_rels/numbering.xml.rels");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeNumberingsRelation();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the font table relation.
        /// </summary>
        private void SerializeWordMLFontRelation(Stream fontRelStream, Dictionary<string, string > fontRelations)
        {
            // Writes the font table's rels part, then one binary part for each embedded font found
            // in the font family name records.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/_rels/fontTable.xml.rels");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");

            //Added for embedded font

            m_writer.WriteStartElement("pkg", "xmlData", null);
            m_writer.WriteStartElement("Relationships", @"http://schemas.openxmlformats.org/package/2006/relationships");
            // Each key is a relationship target and each value is its number, so a value of "3"
            // gives the id `rId3`. The same `fontRelStream` is passed for every relation.
            foreach (KeyValuePair<string, string> pair in fontRelations)
            {
                string id = pair.Value;
                SerializeRelationShip(fontRelStream, "rId" + id, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/font", pair.Key);
            }
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

            //Serialising the embedded fonts
            if (m_document.FFNStringTable != null)
            {
                // Walks each record, then each of its `EmbedFonts` groups, then each font in the
                // group. Every font becomes its own part.
                foreach (FontFamilyNameRecord record in m_document.FFNStringTable.FontFamilyNameRecords)
                {
                    foreach (KeyValuePair<string, Dictionary<string, DictionaryEntry>> value in record.EmbedFonts)
                    {
                        foreach (KeyValuePair<string, DictionaryEntry> fontStream in value.Value)
                        {
                            DictionaryEntry entry = fontStream.Value;

                            // The inner key is a path relative to `/word/` and is used directly as
                            // the part name.
                            string fileNamePath = @"/word/" + fontStream.Key;
                            m_writer.WriteStartElement("pkg", "part", null);
                            m_writer.WriteAttributeString("pkg", "name", null, fileNamePath);
                            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.obfuscatedFont");

                            m_writer.WriteStartElement("pkg", "binaryData", null);
                            // Only the entry's `Value` is used, and it must be a `MemoryStream`.
                            // Its full buffer is written as base64.
                            MemoryStream dataStream = (MemoryStream)entry.Value;
                            string fontData = System.Convert.ToBase64String(dataStream.ToArray());
                            m_writer.WriteRaw(fontData);
                            m_writer.WriteEndElement();

                            m_writer.WriteEndElement();  
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the settings relation.
        /// </summary>
        private void SerializeWordMLSettingsRelation()
        {
            // Wraps the output of `SerializeSettingsRelation` as the rels part for settings.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/_rels/settings.xml.rels");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.relationships+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeSettingsRelation();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the styles.
        /// </summary>
        private void SerializeWordMLStyles()
        {
            // Wraps the output of `SerializeStyles` as the styles part.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/styles.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeStyles();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the custom properties.
        /// </summary>
        private void SerializeWordMLCustomProperties()
        {
            // Writes the custom document properties with padding 256.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/docProps/custom.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.custom-properties+xml");
            m_writer.WriteAttributeString("pkg", "padding", null, "256");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeCustomProperties();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the numberings.
        /// </summary>
        private void SerializeWordMLNumberings()
        {
            // The numbering part is left out completely when there are no list styles and no list
            // overrides.
            if (m_document.ListStyles.Count == 0 && m_document.ListOverrides.Count == 0)
                return;

            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/numbering.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeNumberings();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the font table.
        /// </summary>
        private void SerializeWordMLFontTable()
        {
            // The font table is left out only when there are no symbol font names, the
            // substitution table is empty, and the font family name table is null or has no
            // records. If any of these holds data, the part is written.
            if (this.m_symbolFontNames == null && this.m_document.FontSubstitutionTable.Count == 0)
            {
                if (this.m_document.FFNStringTable==null || this.m_document.FFNStringTable.RecordsCount == 0)
                    return;
            }

            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/word/fontTable.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml");

            m_writer.WriteStartElement("pkg", "xmlData", null);

            string used;
            // `SerializeFontTable` writes the table inside `xmlData`. Its out value is not used
            // here.
            SerializeFontTable(out used);
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the application properties.
        /// </summary>
        private void SerializeWordMLAppProperties()
        {
            // Writes the extended application properties with padding 256.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/docProps/app.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-officedocument.extended-properties+xml");
            m_writer.WriteAttributeString("pkg", "padding", null, "256");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeAppProperties();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Inserts the core properties.
        /// </summary>
        private void SerializeWordMLCoreProperties()
        {
            // Writes the core package properties with padding 256, using the core-properties
            // content type.
            m_writer.WriteStartElement("pkg", "part", null);
            m_writer.WriteAttributeString("pkg", "name", null, @"/docProps/core.xml");
            m_writer.WriteAttributeString("pkg", "contentType", null, @"application/vnd.openxmlformats-package.core-properties+xml");
            m_writer.WriteAttributeString("pkg", "padding", null, "256");

            m_writer.WriteStartElement("pkg", "xmlData", null);
            SerializeCoreProperties();
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        #endregion
    }
}
