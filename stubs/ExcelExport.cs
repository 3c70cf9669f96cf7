// Stand-in for the paid Excel export of the grid control library: writes the given rows as a real
// .xlsx (through ClosedXML), one column per property, and sends it as a download.
using System.Collections.Generic;
using System.IO;
using System.Web;
using ClosedXML.Excel;
using Syncfusion.JavaScript.Models;
using Syncfusion.XlsIO;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion
    {
        Excel2010
    }
}

namespace Syncfusion.EJ.Export
{
    public class ExcelExport
    {
        public void Export<T>(GridProperties model, IEnumerable<T> data, string fileName, ExcelVersion version,
            bool isHideColumnIncluded, bool isTemplateColumnIncluded, string theme)
        {
            using (var book = new XLWorkbook())
            using (var stream = new MemoryStream())
            {
                book.AddWorksheet("Export").Cell(1, 1).InsertTable(data);
                book.SaveAs(stream);
                HttpResponse response = HttpContext.Current.Response;
                response.Clear();
                response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
                response.BinaryWrite(stream.ToArray());
                response.End();
            }
        }
    }
}
