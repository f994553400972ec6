/*
 * Gives the Entity Framework object context for the Northwind model, which exposes the Products
 * entity set and queues new products for insertion.
 */
namespace MvcListViewEditing.Models {
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public class NorthwindEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named NorthwindEntities from configuration, and each
        /// constructor turns lazy loading on.
        /// </summary>
        public NorthwindEntities()
            : base("name=NorthwindEntities", "NorthwindEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public NorthwindEntities(string connectionString)
            : base(connectionString, "NorthwindEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public NorthwindEntities(EntityConnection connection)
            : base(connection, "NorthwindEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public ObjectSet<Product> Products
        {
            get
            {
                // The ObjectSet is created on first access and reused for the rest of this
                // context's lifetime.
                if ((_Products == null))
                {
                    _Products = base.CreateObjectSet<Product>("Products");
                }
                return _Products;
            }
        }
        private ObjectSet<Product> _Products;
    
        /// <summary>
        /// Puts the product in the Added state, so it is inserted on the next SaveChanges.
        /// </summary>
        public void AddToProducts(Product product)
        {
            base.AddObject("Products", product);
        }
    }
}
