using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SQLite;

namespace SyncfusionMvcApplication1.Models
{
    // LINQ to SQL over the NORTHWND database. Mono's System.Data.Linq opens a SqlConnection for a
    // connection string, so the context is given a SQLite connection object.
    public partial class NorthwindDataContext : DataContext
    {
        public NorthwindDataContext()
            : base(new SQLiteConnection(ConfigurationManager.ConnectionStrings["NORTHWNDConnectionString"].ConnectionString))
        {
        }

        public Table<OrdersView> OrdersViews
        {
            get { return GetTable<OrdersView>(); }
        }
    }

    [Table(Name = "OrdersView")]
    public partial class OrdersView
    {
        [Column]
        public int OrderID { get; set; }
        [Column]
        public string ShipCountry { get; set; }
        [Column]
        public double? Freight { get; set; }
    }
}
