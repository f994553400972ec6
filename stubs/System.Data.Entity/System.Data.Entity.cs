// Stand-in for .NET Framework's System.Data.Entity (Entity Framework 4): Mono's build of that assembly
// carries none of its resources and cannot load a model, and no EF4 provider for a database that runs
// here is served. It holds only the members that src/ calls and does their work through ADO.NET: an
// entity set is the table of the same name, each [EdmScalarProperty] property its column of that name.
namespace System.Data.EntityClient
{
    using System.Configuration;
    using System.Data.Common;

    public class EntityConnection : IDisposable
    {
        /// <summary>
        /// "name=X" takes connection string X from the configuration; its provider keyword names the
        /// ADO.NET provider and its provider connection string keyword the store connection.
        /// </summary>
        public EntityConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (builder.ContainsKey("name"))
                builder.ConnectionString = ConfigurationManager.ConnectionStrings[(string)builder["name"]].ConnectionString;
            // The metadata keyword is never read here, unlike Entity Framework, which loads its
            // model from it; only the provider and the provider connection string are used.
            StoreConnection = DbProviderFactories.GetFactory((string)builder["provider"]).CreateConnection();
            StoreConnection.ConnectionString = (string)builder["provider connection string"];
        }

        public DbConnection StoreConnection { get; private set; }

        public void Dispose()
        {
            StoreConnection.Dispose();
        }
    }
}

namespace System.Data.Objects.DataClasses
{
    using System.Data.Objects;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EdmEntityTypeAttribute : Attribute
    {
        public string NamespaceName { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EdmScalarPropertyAttribute : Attribute
    {
        public bool EntityKeyProperty { get; set; }
        public bool IsNullable { get; set; }
    }

    public abstract class StructuralObject
    {
        protected internal static T SetValidValue<T>(T value)
        {
            return value;
        }

        protected internal static string SetValidValue(string value, bool isNullable)
        {
            if (value == null && !isNullable)
                throw new ConstraintException("This property cannot be set to a null value.");
            return value;
        }
    }

    public abstract class EntityObject : StructuralObject
    {
        internal ObjectStateEntry Entry;

        /// <summary>
        /// This stub's body is empty, unlike Entity Framework, which passes the coming change to
        /// the entity's change tracker.
        /// </summary>
        protected void ReportPropertyChanging(string property)
        {
        }

        /// <summary>
        /// A change to an entity that its context holds unchanged marks that property modified.
        /// </summary>
        protected void ReportPropertyChanged(string property)
        {
            if (Entry != null && !Entry.Added)
                Entry.SetModifiedProperty(property);
        }
    }
}

namespace System.Data.Objects
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.EntityClient;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    public class ObjectContextOptions
    {
        public bool LazyLoadingEnabled { get; set; }
    }

    public class ObjectContext : IDisposable
    {
        readonly EntityConnection connection;

        public ObjectContext(string connectionString, string defaultContainerName)
            : this(new EntityConnection(connectionString), defaultContainerName)
        {
        }

        public ObjectContext(EntityConnection connection, string defaultContainerName)
        {
            this.connection = connection;
            ContextOptions = new ObjectContextOptions();
            ObjectStateManager = new ObjectStateManager();
        }

        public ObjectContextOptions ContextOptions { get; private set; }

        public ObjectStateManager ObjectStateManager { get; private set; }

        public ObjectSet<TEntity> CreateObjectSet<TEntity>(string entitySetName) where TEntity : class
        {
            return new ObjectSet<TEntity>(this, entitySetName);
        }

        public void AddObject(string entitySetName, object entity)
        {
            ObjectStateManager.Add(entitySetName, entity, true);
        }

        /// <summary>
        /// Inserts the added entities and updates the modified properties of the others by their key.
        /// A statement that affects no row throws. Answers how many entities were saved.
        /// </summary>
        public int SaveChanges()
        {
            var saved = 0;
            var store = OpenStore();
            try
            {
                // The statements run without a transaction, unlike Entity Framework's SaveChanges,
                // so a failure partway leaves the earlier rows written.
                foreach (var entry in ObjectStateManager.Entries.Where(e => e.Added || e.Modified.Count > 0))
                {
                    var properties = ScalarProperties(entry.Entity.GetType());
                    // Only one key property is allowed here, and anything else throws, unlike
                    // Entity Framework, which accepts composite keys.
                    var key = properties.Single(p =>
                        ((EdmScalarPropertyAttribute)p.GetCustomAttributes(typeof(EdmScalarPropertyAttribute), false)[0]).EntityKeyProperty);
                    var columns = entry.Added ? properties : properties.Where(p => entry.Modified.Contains(p.Name)).ToArray();
                    using (var command = store.CreateCommand())
                    {
                        command.CommandText = entry.Added
                            ? string.Format("INSERT INTO {0} ({1}) VALUES ({2})", entry.EntitySetName,
                                string.Join(", ", columns.Select(p => p.Name)), string.Join(", ", columns.Select(p => "@" + p.Name)))
                            : string.Format("UPDATE {0} SET {1} WHERE {2} = @{2}", entry.EntitySetName,
                                string.Join(", ", columns.Select(p => p.Name + " = @" + p.Name)), key.Name);
                        foreach (var property in columns.Union(new[] { key }))
                        {
                            var parameter = command.CreateParameter();
                            parameter.ParameterName = "@" + property.Name;
                            parameter.Value = property.GetValue(entry.Entity, null) ?? DBNull.Value;
                            command.Parameters.Add(parameter);
                        }
                        // This stub throws a plain DataException, unlike Entity Framework, which
                        // throws OptimisticConcurrencyException when no row is affected.
                        if (command.ExecuteNonQuery() == 0)
                            throw new DataException("Store update, insert, or delete statement affected no row.");
                    }
                    entry.Added = false;
                    entry.Modified.Clear();
                    saved++;
                }
            }
            finally
            {
                store.Close();
            }
            return saved;
        }

        public void Dispose()
        {
            // The connection is disposed even when the caller passed it in, unlike Entity
            // Framework, which leaves a connection it did not create open to its owner.
            connection.Dispose();
        }

        internal DbConnection OpenStore()
        {
            connection.StoreConnection.Open();
            return connection.StoreConnection;
        }

        internal static PropertyInfo[] ScalarProperties(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(EdmScalarPropertyAttribute), false)).ToArray();
        }
    }

    /// <summary>
    /// The rows of the table named like the entity set, read anew each time the query is enumerated.
    /// </summary>
    public class ObjectSet<TEntity> : IQueryable<TEntity> where TEntity : class
    {
        readonly ObjectContext context;
        readonly string entitySetName;
        readonly IQueryable<TEntity> rows;

        internal ObjectSet(ObjectContext context, string entitySetName)
        {
            this.context = context;
            this.entitySetName = entitySetName;
            // Filters and other queries on this set run in memory over every row of the table,
            // unlike Entity Framework, which turns them into SQL.
            rows = Read().AsQueryable();
        }

        public void Attach(TEntity entity)
        {
            context.ObjectStateManager.Add(entitySetName, entity, false);
        }

        IEnumerable<TEntity> Read()
        {
            var store = context.OpenStore();
            try
            {
                using (var command = store.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM " + entitySetName;
                    var properties = ObjectContext.ScalarProperties(typeof(TEntity));
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var entity = Activator.CreateInstance<TEntity>();
                            foreach (var property in properties)
                            {
                                var value = reader[property.Name];
                                if (value != DBNull.Value)
                                    property.SetValue(entity, Convert.ChangeType(value,
                                        Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                            }
                            yield return entity;
                        }
                }
            }
            finally
            {
                store.Close();
            }
        }

        public IEnumerator<TEntity> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public Type ElementType { get { return rows.ElementType; } }
        public Expression Expression { get { return rows.Expression; } }
        public IQueryProvider Provider { get { return rows.Provider; } }
    }

    public class ObjectStateManager
    {
        internal readonly List<ObjectStateEntry> Entries = new List<ObjectStateEntry>();

        internal void Add(string entitySetName, object entity, bool added)
        {
            var entry = new ObjectStateEntry { EntitySetName = entitySetName, Entity = entity, Added = added };
            Entries.Add(entry);
            ((EntityObject)entity).Entry = entry;
        }

        /// <summary>
        /// Throws for an entity that this manager does not hold.
        /// </summary>
        public ObjectStateEntry GetObjectStateEntry(object entity)
        {
            var entry = Entries.Find(e => e.Entity == entity);
            if (entry == null)
                throw new InvalidOperationException("The ObjectStateManager does not contain an ObjectStateEntry for this object.");
            return entry;
        }
    }

    public class ObjectStateEntry
    {
        internal string EntitySetName;
        internal object Entity;
        internal bool Added;
        internal readonly HashSet<string> Modified = new HashSet<string>();

        public void SetModifiedProperty(string propertyName)
        {
            Modified.Add(propertyName);
        }
    }
}
