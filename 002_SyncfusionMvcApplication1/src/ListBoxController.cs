/*
 * An MVC controller that fills two in-memory lists of language names and hands them to the
 * ListBoxFeatures view through ViewBag. A separate POST action answers with JSON. No state is
 * shared between requests, since each call builds its lists anew.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace SyncfusionMvcApplication1
{
    public class ListBoxController : Controller
    {
        // GET: ListBox
        public ActionResult ListBoxFeatures()
        {
            // The view reads these fifteen text-only entries as ViewBag.datasource.
            List<SkillSet> data = new List<SkillSet>();
            data.Add(new SkillSet() { text = "ASP.NET"});
            data.Add(new SkillSet() { text = "ActionScript" });
            data.Add(new SkillSet() { text = "Basic" });
            data.Add(new SkillSet() { text = "C++" });
            data.Add(new SkillSet() { text = "C#" });
            data.Add(new SkillSet() { text = "dBase" });
            data.Add(new SkillSet() { text = "Delphi"});
            data.Add(new SkillSet() { text = "ESPOL" });
            data.Add(new SkillSet() { text = "F#"});
            data.Add(new SkillSet() { text = "FoxPro"});
            data.Add(new SkillSet() { text = "Java"});
            data.Add(new SkillSet() { text = "J#"});
            data.Add(new SkillSet() { text = "Lisp"});
            data.Add(new SkillSet() { text = "Logo"});
            data.Add(new SkillSet() { text = "PHP"});
            ViewBag.datasource = data;

            // These are the first ten names of the list above, each paired with a string ID
            // counting "1" to "10". They reach the view as ViewBag.datasource1.
            List<skillSet1> dataFeature = new List<skillSet1>();
            dataFeature.Add(new skillSet1() { text = "ASP.NET", ID = "1" });
            dataFeature.Add(new skillSet1() { text = "ActionScript", ID = "2" });
            dataFeature.Add(new skillSet1() { text = "Basic",ID ="3"});
            dataFeature.Add(new skillSet1() { text = "C++", ID = "4" });
            dataFeature.Add(new skillSet1() { text = "C#" ,ID ="5"});
            dataFeature.Add(new skillSet1() { text = "dBase", ID = "6" });
            dataFeature.Add(new skillSet1() { text = "Delphi", ID = "7" });
            dataFeature.Add(new skillSet1() { text = "ESPOL", ID = "8" });
            dataFeature.Add(new skillSet1() { text = "F#", ID = "9" });
            dataFeature.Add(new skillSet1() { text = "FoxPro", ID = "10" });
            ViewBag.datasource1 = dataFeature;

            return View();
        }

        /// <summary>
        /// This action accepts only POST requests. It returns the received id unchanged (null stays
        /// null) next to a fixed msg string.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteQualifikation(string id)
        {
            return Json(new { id = id, msg = "Something wrong!" });
        }

        /// <summary>
        /// This item type carries only a display text.
        /// </summary>
        public class SkillSet
        {
            public string text { get; set; }
        }
        /// <summary>
        /// This item type adds a string ID to the text, so entries can be told apart by key.
        /// </summary>
        public class skillSet1
        {
           
            public string text { get; set; }

            public string ID { get; set; }
        }
    }
}
