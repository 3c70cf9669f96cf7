/*
 * Handles server events of a Syncfusion grid page, namely row edits and Excel export. An edit
 * event carries the row as a dictionary under "data". That row is applied to the grid's data
 * source, and existing rows are matched by PHONENUMBER. For export, the grid's properties arrive
 * as JSON. The rows under dataSource, then dataSource, then json are parsed into currentData, and
 * Export then writes them using the grid model.
 */
using SYNC_Telephony.Models;
using Syncfusion.EJ;
using Syncfusion.EJ.Export;
using Syncfusion.JavaScript;
using Syncfusion.JavaScript.Models;
using Syncfusion.JavaScript.Web;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SYNC_Telephony
{
    public class _default : System.Web.UI.Page
    {
        /// <summary>
        /// Set only by ConvertGridObject during an export request; it stays null when no json rows
        /// are found, and Export then receives null.
        /// </summary>
        private IEnumerable<InternalPhonenumber.INDB_PNR_MASTER> currentData;
        protected Grid mainGrid;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void mainGrid_ServerEditRow(Object sender, GridEventArgs e)
        {
            EditAction(e.EventType, ((Dictionary<string, object>)e.Arguments)["data"]);
        }
        /// <summary>
        /// A failure during parsing or export is passed on to ASP.NET's error handling, which reports
        /// it, so the client receives an error answer instead of nothing.
        /// </summary>
        protected void mainGrid_ServerExcelExporting(object sender, GridEventArgs e)
        {
            try
            {
                ExcelExport excelExport = new ExcelExport();
                // Uses the value of the first argument entry, expected to be the grid properties
                // as a JSON string; a non-string value becomes null through as.
                string gridProperty = (((Dictionary<string, object>)e.Arguments).ToList()[0].Value) as string;
                ConvertGridObject(gridProperty);

                excelExport.Export(this.mainGrid.Model, currentData, "Export.xlsx", ExcelVersion.Excel2010, true, true, "flat-lime");
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ConvertGridObject(string gridProperty)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            IEnumerable enumerable = (IEnumerable)serializer.Deserialize(gridProperty, typeof(IEnumerable));
            GridProperties gProp = new GridProperties();

            // Deserializing to IEnumerable yields the top-level JSON object as a dictionary, so
            // each item is a key-value pair.
            foreach (KeyValuePair<string, dynamic> item in enumerable)
            {
                if (item.Key == "dataSource")
                {
                    foreach (KeyValuePair<string, dynamic> source in item.Value)
                    {
                        if (source.Key == "dataSource")
                        {
                            // The rows sit under dataSource twice and then json; their value is
                            // serialized back to text so Newtonsoft can bind it to the record
                            // type.
                            foreach (KeyValuePair<string, object> data in source.Value)
                            {
                                if (data.Key == "json")
                                {
                                    string jsonString = serializer.Serialize(data.Value);
                                    currentData = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<InternalPhonenumber.INDB_PNR_MASTER>>(jsonString);
                                    break;
                                }
                            }
                        }
                    }
                    // Stops after the first outer dataSource entry, whether or not rows were found
                    // in it.
                    break;
                }
            }
        }
        /// <summary>
        /// Performs the actual edit operation on the rows the grid holds, matched by PHONENUMBER.
        /// </summary>
        protected void EditAction(String eventType, object record)
        {

            try
            {
                List<Dictionary<string, object>> rows = mainGrid.DataSource;
                Dictionary<string, object> row = (Dictionary<string, object>)record;
                // FindIndex gives -1 when no row has the same PHONENUMBER; the add case does not
                // use the index.
                int index = rows.FindIndex(r => Equals(r["PHONENUMBER"], row["PHONENUMBER"]));
                switch (eventType)
                {
                    case "edit": rows[index] = row; break;
                    case "add": rows.Add(row); break;
                    case "delete": rows.RemoveAt(index); break;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
        }
    }
}
