/*
 * Identity store for Usuario and Rol with string keys, using the standard Identity schema
 * unchanged.
 */
using CRMPelmerel.Domain.Entities.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;

namespace CRMPelmerel.Infraestructure.Persistence.Auth;

public class CrmIdentityDbContext : IdentityDbContext<Usuario, Rol, string>
{
    public CrmIdentityDbContext(DbContextOptions<CrmIdentityDbContext> options) : base(options)
    {
    }
}
