// A stand-in for the paid data-manager of the grid control library: only the members the site calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.JavaScript
{
    /// <summary>The query options a page posts: rows to skip and take, and a select list.</summary>
    public class DataManager
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public List<string> Select { get; set; }
    }
}

namespace Syncfusion.JavaScript.DataSources
{
    public class DataOperations
    {
        public IEnumerable PerformSkip(IEnumerable dataSource, int skip)
        {
            return dataSource.Cast<object>().Skip(skip).ToList();
        }

        public IEnumerable PerformTake(IEnumerable dataSource, int take)
        {
            return dataSource.Cast<object>().Take(take).ToList();
        }
    }
}
