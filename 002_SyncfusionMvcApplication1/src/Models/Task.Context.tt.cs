/*
 * Entity Framework context, opened through the "NORTHWNDEntities" named connection string, that
 * each KanbanController creates as a field and disposes with itself.
 */
namespace SyncfusionMvcApplication1.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class NORTHWNDEntities : DbContext
    {
        public NORTHWNDEntities()
            : base("name=NORTHWNDEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// KanbanController lists, adds, updates and removes cards through this set, matching
        /// existing rows by Id.
        /// </summary>
        public virtual DbSet<Task> Tasks { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
    }
}
