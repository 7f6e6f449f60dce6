/*
 * Opens the kiosk's SQLite database for EF6 and builds a new database file from the bundled script
 * before the context first uses it. The static constructor turns off initialization, Open prepares
 * the connection that the context then owns, and OnModelCreating decides each entity's table name.
 * The script's tables must match those names, because EF6 neither creates nor migrates them here.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System;

namespace DataModel.Repositories
{
    /// <summary>
    /// EF6 context over the kiosk's SQLite database. EF6 on SQLite creates no tables, so a missing
    /// database file is created from the schema that ships beside the program
    /// (Database/EquipmentDB.sql).
    /// </summary>
    [DbConfigurationType(typeof(SqliteDbConfiguration))]
    public class EfDbContext : DbContext
    {
        public DbSet<Advertisement> Advertisements { get; set; }
        public DbSet<Balance> Balances { get; set; }
        public DbSet<Bill> Bills { get; set; }
        public DbSet<DataFile> DataFiles { get; set; }
        public DbSet<Displayogram> Displayograms { get; set; }
        public DbSet<Fingerprint> Fingerprints { get; set; }
        public DbSet<Language> Languages { get; set; }
        public DbSet<Message> Messages { get; set; }
        public DbSet<PlanogramSlot> PlanogramSlots { get; set; }
        public DbSet<ProductImage> ProductImages { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<PromotionProduct> PromotionProducts { get; set; }
        public DbSet<Promotion> Promotions { get; set; }
        public DbSet<Reload> Reloads { get; set; }
        public DbSet<Sale> Sales { get; set; }
        public DbSet<Setting> Settings { get; set; }
        public DbSet<Stats> Stats { get; set; }
        public DbSet<Transaction> Transactions { get; set; }

        static EfDbContext()
        {
            // Passing null turns off every initializer, so EF6 never checks or builds the schema
            // against this database.
            Database.SetInitializer<EfDbContext>(null);
        }

        /// <summary>
        /// The true flag hands the connection to the context, so disposing the context also
        /// disposes the connection.
        /// </summary>
        public EfDbContext(string connectionString)
            : base(Open(connectionString), true)
        {
        }

        private static DbConnection Open(string connectionString)
        {
            var connection = new SQLiteConnection(connectionString);
            string file = new SQLiteConnectionStringBuilder(connectionString).DataSource;
            // Empty data sources and in-memory databases are skipped, and the script runs only
            // when the file is absent, so an existing file is left as it is, even an empty one.
            if (!string.IsNullOrEmpty(file) && file != ":memory:" && !File.Exists(file))
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(file));
                Directory.CreateDirectory(folder);
                // Opening the connection makes SQLite create the empty file, and the whole script
                // then runs as one command.
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "EquipmentDB.sql"));
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
            return connection;
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Properties<decimal>().Configure(x => x.HasPrecision(18, 6));
            // Each table name is the class name plus "s", so Sale maps to Sales and Stats stays
            // Stats; with pluralizing removed, this rule alone sets every name.
            modelBuilder.Types().Configure(x => x.ToTable(x.ClrType.Name + (x.ClrType == typeof(Stats) ? "" : "s")));
            modelBuilder.Entity<Setting>().HasKey(x => x.Name);
            // Advertisement ids come from the server, so EF6 inserts the given Id and does not
            // expect the database to generate one.
            modelBuilder.Entity<Advertisement>().Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            // The DataFile link is optional: DataFileGuid holds the DataFile's string key, and one
            // DataFile can back many advertisements.
            modelBuilder.Entity<Advertisement>().HasOptional(x => x.DataFile).WithMany().HasForeignKey(x => x.DataFileGuid);
        }
    }

    /// <summary>
    /// Code-based EF6 configuration registering the System.Data.SQLite provider.
    /// </summary>
    public class SqliteDbConfiguration : DbConfiguration
    {
        public SqliteDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
        }
    }
}
