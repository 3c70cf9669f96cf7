/*
 * Entity Framework context that reaches the database through the "NORTHWNDEntities1" named
 * connection string and exposes employee, order and task sets.
 */
namespace SyncfusionMvcApplication1.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class NORTHWNDEntities1 : DbContext
    {
        public NORTHWNDEntities1()
            : base("name=NORTHWNDEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Blocks Code First model building, so the mapping must come from the model metadata
            // named in the connection string.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<Task> Tasks { get; set; }
    }
}
