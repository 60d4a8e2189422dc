/*
 * The main CRM context holds campaigns with their schedules and conditions, templates, tags, data
 * sources and execution records. Its model adds cascade deletes from both campaign types to their
 * conditions and seeds the condition definitions.
 */
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Infraestructure.Persistence;

public class CrmDbContext : DbContext
{
    public CrmDbContext(DbContextOptions<CrmDbContext> options) : base(options)
    {
    }

    public DbSet<Campaing> Campaings { get; set; }
    public DbSet<CampaingSchedule> CampaingSchedules { get; set; }
    public DbSet<CampaingCondition> CampaingConditions { get; set; }
    public DbSet<Condition> Conditions { get; set; }
    public DbSet<Template> Templates { get; set; }
    public DbSet<TemplateSMS> TemplatesSMS { get; set; }
    public DbSet<Tag> Tags { get; set; }
    public DbSet<CampaingDataSourceCAB> CampaingDataSourceCABs { get; set; }
    public DbSet<CampaingDataSourceDET> CampaingDataSourceDETs { get; set; }
    public DbSet<CampaingExecutionMetadata> CampaingExecutionMetadata { get; set; }
    public DbSet<CampaingExecutionDetail> CampaingExecutionDetails { get; set; }
    public DbSet<DananCampaing> DananCampaings { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // WithOne has no navigation, so by convention these relationships use CampaingId and
        // DananCampaingId. Both are nullable, which lets a condition belong to either parent, and
        // deleting a parent removes its conditions.
        modelBuilder.Entity<Campaing>().HasMany(c => c.CampaingConditions).WithOne().OnDelete(DeleteBehavior.Cascade);
        modelBuilder.Entity<DananCampaing>().HasMany(c => c.Conditions).WithOne().OnDelete(DeleteBehavior.Cascade);
        // Seed rows are part of the model, so EnsureCreated inserts them. Destination separates
        // fields that share a name: Sucursal exists as id 2 for clients and as id 3 for employees.
        modelBuilder.Entity<Condition>().HasData(
            new Condition { Id = 1, Name = "Ciudad", Field = "Ciudad", Destination = "CLIENT" },
            new Condition { Id = 2, Name = "Sucursal", Field = "Sucursal", Destination = "CLIENT" },
            new Condition { Id = 3, Name = "Sucursal", Field = "Sucursal", Destination = "EMPLOYEE" },
            new Condition { Id = 4, Name = "Cargo", Field = "Cargo", Destination = "EMPLOYEE" });
    }
}
