/*
 * Backs a web page whose load handler does nothing at all.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SYNC_Telephony
{
    public class Contact : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
