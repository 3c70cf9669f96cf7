/*
 * Plain data class that holds an employee's id and last and first names.
 */
namespace SyncfusionMvcApplication1.Models
{
    public partial class Employee
    {
        public int EmployeeID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
    }
}
