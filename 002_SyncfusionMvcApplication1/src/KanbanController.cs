using Syncfusion.JavaScript;
using Syncfusion.JavaScript.DataSources;
using SyncfusionMvcApplication1.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace SyncfusionMvcApplication1
{
    /// <summary>
    /// Holds one context for the controller's lifetime; Dispose releases it with the controller.
    /// </summary>
    public class KanbanController : Controller
    {
        public ActionResult KanbanFeatures()
        {
            return View();
        }
        //dataSource of kanban control
        NORTHWNDEntities db = new NORTHWNDEntities();

        /// <summary>
        /// Retrieve dataSource from DB.
        /// </summary>
        /// <param name="value">query options sent by the data manager</param>
        /// <returns>JSON result with count value</returns>
        public ActionResult GetData(DataManager value)
        {
            // Reads every task into memory; the paging below works on this list, not in the
            // database query.
            List<Task> kanban_data = db.Tasks.ToList();
            DataResult result = new DataResult();
            DataOperations operation = new DataOperations();
            result.result = kanban_data;
            // Counted before paging so count is the total: 50 tasks with Skip 10 and Take 5 give 5
            // items and count 50.
            result.count = kanban_data.AsQueryable().Count();
            //pagination performed here
            if (value.Skip > 0)
                result.result = operation.PerformSkip(result.result, value.Skip);
            // Take runs after Skip, so it limits the rows left after skipping.
            if (value.Take > 0)
                result.result = operation.PerformTake(result.result, value.Take);
            //query values performs here(select)
            if (value.Select!=null && value.Select.Count>0) {
                // When Select is given, only the items go back, without the count wrapper.
                return Json(result.result, JsonRequestBehavior.AllowGet);
            }
            else {
                return Json(result, JsonRequestBehavior.AllowGet);
            }
           
        }

        /// <summary>
        /// Edit,Remove,Insert action performs here.
        /// </summary>
        /// <param name="changed">Edit the exixting kanban card</param>
        /// <param name="added">Add the kanban card</param>
        /// <param name="deleted">Remove the kanban card</param>
        /// <returns>JSON serialized string of datas result</returns>
        public ActionResult Crud(List<Task> changed, List<Task> added, List<Task> deleted)
        {
            //add new tasks to Tasks
            if (added != null && added.Count() > 0)
            {
                foreach (var temp in added)
                {
                    db.Tasks.Add(temp);
                }
            }
            //edit existing tasks
            if (changed != null && changed.Count() > 0)
            {
                foreach (var temp in changed)
                {
                    // SingleOrDefault throws if two rows share the Id; an Id with no row is
                    // skipped.
                    Task task = db.Tasks.Where(o => o.Id == temp.Id).SingleOrDefault();
                    if (task != null)
                    {
                        // Copies the posted values onto the tracked row so SaveChanges writes
                        // them.
                        db.Entry(task).CurrentValues.SetValues(temp);
                    }
                }
            }
            //remove tasks from tasks
            if (deleted != null && deleted.Count() > 0)
            {
                foreach (var temp in deleted)
                {
                    Task removed = db.Tasks.Where(o => o.Id == temp.Id).SingleOrDefault();
                    if (removed != null)
                    {
                        db.Tasks.Remove(removed);
                    }
                }
            }
            // One save covers all three lists, so adds, edits and deletes commit together or not
            // at all.
            db.SaveChanges();
            //load the dataSource again
            List<Task> crud_data = db.Tasks.ToList();
            // Returns every task, not a page.
            return Json(crud_data, JsonRequestBehavior.AllowGet);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                db.Dispose();
            base.Dispose(disposing);
        }
    }
    //DataResult return class
    public class DataResult
    {
        public System.Collections.IEnumerable result { get; set; }
        public int count { get; set; }
    }
}
