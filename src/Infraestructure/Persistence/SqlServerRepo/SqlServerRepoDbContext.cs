/*
 * EF context for Clientes and Sucursales. GetSucursalsQuery reads branches from it directly.
 */
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Infraestructure.Persistence.SqlServerRepo;

public class SqlServerRepoDbContext : DbContext
{
    public SqlServerRepoDbContext(DbContextOptions<SqlServerRepoDbContext> options) : base(options)
    {
    }

    public DbSet<Cliente> Clientes { get; set; }
    public DbSet<Sucursal> Sucursales { get; set; }
}
