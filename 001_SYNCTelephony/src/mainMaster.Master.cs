/*
 * Provides the shared master layout with a script manager, panel, label and content placeholders,
 * and on every load marks the response as publicly cacheable.
 */
using System;

namespace SYNC_Telephony
{
    public class mainMaster : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.Panel pnl;
        protected System.Web.UI.WebControls.Label lbl;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ScriptSection;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnLoaded;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
            // TimeSpan(1, 0, 0) means hours, minutes and seconds, so this sets a max-age of one
            // hour.
            this.Response.Cache.SetMaxAge(new TimeSpan(1, 0, 0));
        }
    }
}
