// Stand-in for the paid grid control that default.aspx.cs imports: only the members the site
// calls. The grid loads its rows from DataUrl, shows one column per property, lets a user change,
// add and delete a row, and posts each edit or an Excel export back to its server events.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Syncfusion.JavaScript.Models;

namespace Syncfusion.JavaScript.Models
{
    /// <summary>
    /// This stub's model class has no members, whereas the library's grid model carries the grid's
    /// settings, such as its columns and data source.
    /// </summary>
    public class GridProperties
    {
    }
}

namespace Syncfusion.JavaScript.Web
{
    public class GridEventArgs : System.EventArgs
    {
        public string EventType { get; set; }
        public object Arguments { get; set; }
    }

    public delegate void GridEventHandler(object sender, GridEventArgs e);

    public class Grid : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        const string Script = @"(function () {
var grid = document.getElementById('{0}'), held = document.getElementById('{0}_rows'), rows = [];
function post(type, args) { held.value = JSON.stringify(rows); __doPostBack('{1}', JSON.stringify({ eventType: type, args: args })); }
function button(text, click) { var b = document.createElement('button'); b.type = 'button'; b.textContent = text; b.onclick = click; return b; }
function show() {
  var keys = Object.keys(rows[0] || {}), table = document.createElement('table'), head = table.insertRow();
  keys.forEach(function (k) { head.appendChild(document.createElement('th')).textContent = k; });
  function line(row, type) {
    var tr = table.insertRow(), cells = keys.map(function (k) { var td = tr.insertCell(); td.textContent = row[k] == null ? '' : row[k]; return td; });
    var actions = tr.insertCell();
    function save() { var data = {}; keys.forEach(function (k, i) { data[k] = cells[i].textContent; }); post(type, { data: data }); }
    function edit() { cells.forEach(function (td) { td.contentEditable = true; }); actions.replaceChild(button('Save', save), actions.firstChild); }
    actions.appendChild(button('Edit', edit));
    actions.appendChild(button('Delete', function () { post('delete', { data: row }); }));
    return edit;
  }
  rows.forEach(function (row) { line(row, 'edit'); });
  grid.innerHTML = '';
  grid.appendChild(button('Add', function () { line({}, 'add')(); }));
  grid.appendChild(button('Export to Excel', function () { post('excelExport', { model: JSON.stringify({ dataSource: { dataSource: { url: '{2}', json: rows } } }) }); }));
  grid.appendChild(table);
}
if (held.value) { rows = JSON.parse(held.value); show(); }
else fetch('{2}').then(function (r) { return r.json(); }).then(function (d) { rows = d; show(); });
})();";

        public GridProperties Model { get; } = new GridProperties();
        public string DataUrl { get; set; }
        /// <summary>The rows the grid holds; posted back by the browser with every event.</summary>
        public List<Dictionary<string, object>> DataSource { get; set; }

        public event GridEventHandler ServerEditRow;
        public event GridEventHandler ServerExcelExporting;

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string rows = DataSource == null ? "" : new JavaScriptSerializer().Serialize(DataSource);
            writer.Write("<div id=\"{0}\"></div><input type=\"hidden\" id=\"{0}_rows\" name=\"{1}\" value=\"{2}\" />",
                ClientID, UniqueID, HttpUtility.HtmlAttributeEncode(rows));
            writer.Write("<script>" + Script.Replace("{0}", ClientID).Replace("{1}", UniqueID).Replace("{2}", ResolveUrl(DataUrl)) + "</script>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (!string.IsNullOrEmpty(postCollection[postDataKey]))
                DataSource = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(postCollection[postDataKey]);
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            var posted = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(eventArgument);
            var e = new GridEventArgs { EventType = (string)posted["eventType"], Arguments = posted["args"] };
            var handler = e.EventType == "excelExport" ? ServerExcelExporting : ServerEditRow;
            if (handler != null)
                handler(this, e);
        }
    }
}
