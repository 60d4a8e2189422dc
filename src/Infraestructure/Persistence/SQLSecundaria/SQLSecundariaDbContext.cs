/*
 * EF context with a single Empleados set, separate from the context that holds clients and
 * branches.
 */
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Infraestructure.Persistence.SQLSecundaria;

public class SQLSecundariaDbContext : DbContext
{
    public SQLSecundariaDbContext(DbContextOptions<SQLSecundariaDbContext> options) : base(options)
    {
    }

    public DbSet<Empleado> Empleados { get; set; }
}
