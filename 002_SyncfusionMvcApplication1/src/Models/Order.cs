/*
 * Plain data class for an order: its id, ship country and nullable freight.
 */
namespace SyncfusionMvcApplication1.Models
{
    public partial class Order
    {
        public int OrderID { get; set; }
        public string ShipCountry { get; set; }
        public double? Freight { get; set; }
    }
}
