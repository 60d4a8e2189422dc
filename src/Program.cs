/*
 * Builds and starts the web host. It registers controllers, Swagger with a bearer scheme, two CORS
 * policies, four database contexts, JWT authentication, Identity, MediatR handlers and three
 * hosted services, then configures the request pipeline in the order that routing, CORS and
 * authentication require.
 */
using System.Text;
using System.Threading.Channels;
using CRMPelmerel;
using CRMPelmerel.Extensions;
using CRMPelmerel.HostedServices;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers()
    .AddApplicationPart(typeof(Program).Assembly);

builder.Services.AddEndpointsApiExplorer();
builder.Services.AddSwaggerGen(c => {
    c.SwaggerDoc("v1", new Microsoft.OpenApi.Models.OpenApiInfo { Title = "CrmPelmerel", Version = "v1" });

    c.AddSecurityDefinition("Bearer", new Microsoft.OpenApi.Models.OpenApiSecurityScheme {
        In = Microsoft.OpenApi.Models.ParameterLocation.Header,
        Description = "Ingrese el token JWT en el formato 'Bearer {token}'",
        Name = "Authorization",
        Type = Microsoft.OpenApi.Models.SecuritySchemeType.Http,
        Scheme = "bearer"
    });

    // The requirement references the Bearer definition with no scopes and applies to every
    // operation, so Swagger UI sends the Authorization header on all calls.
    c.AddSecurityRequirement(new Microsoft.OpenApi.Models.OpenApiSecurityRequirement {
        { new Microsoft.OpenApi.Models.OpenApiSecurityScheme {
            Reference = new Microsoft.OpenApi.Models.OpenApiReference {
                Type = Microsoft.OpenApi.Models.ReferenceType.SecurityScheme,
                Id = "Bearer"
            }
        }, new string[] { }}
    });
});

CRMPelmerel.Mappings.AutoMapperConfig.AgregarMapeos(builder.Services);

// AllowedOrigins is a semicolon-separated list, so a value written as a;b becomes two origins.
// When the key is missing, two local origins are used. Because credentials are allowed, origins
// have to be listed explicitly rather than using a wildcard.
var corsPolicy = new CorsPolicyBuilder()
    .WithOrigins(builder.Configuration["AllowedOrigins"]?.Split(';')
        ?? new[] { "http://localhost:3501", "https://localhost:3501" })
    .AllowAnyHeader()
    .AllowAnyMethod()
    .AllowCredentials()
    .Build();

builder.Services.AddCors(options => {
    options.AddPolicy("development", corsPolicy);

    options.AddPolicy("production", builder => {
        builder.WithOrigins(new[] { "http://203.0.113.35:8082" })
               .AllowAnyHeader()
               .AllowAnyMethod()
               .AllowCredentials();
    });
});

builder.Services.AddDbContext<CRMPelmerel.Infraestructure.Persistence.CrmDbContext>(options => {
    options.UseDatabase(builder.Configuration, "CRM");
});

builder.Services.AddAuthentication(Microsoft.AspNetCore.Authentication.JwtBearer.JwtBearerDefaults.AuthenticationScheme)
.AddJwtBearer(options => {
    // Issuer and audience are not checked; token expiry and the signature against the configured
    // symmetric key are. The key is read with a null-forgiving operator, so a missing
    // AuthenticationSettings:Key throws when these options are first built.
    options.TokenValidationParameters = new TokenValidationParameters {
        ValidateIssuer = false,
        ValidateAudience = false,
        ValidateLifetime = true,
        ValidateIssuerSigningKey = true,
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(builder.Configuration["AuthenticationSettings:Key"]!))
    };
});

builder.Services.AddDbContext<CRMPelmerel.Infraestructure.Persistence.SqlServerRepo.SqlServerRepoDbContext>(options => {
    // Commands on this context may run for up to 600 seconds before timing out.
    options.UseDatabase(builder.Configuration, "WINLEDGEREPOSXML",
        sqloptions => sqloptions.CommandTimeout(600));
});

builder.Services.AddDbContext<CRMPelmerel.Infraestructure.Persistence.SQLSecundaria.SQLSecundariaDbContext>(options => {
    options.UseDatabase(builder.Configuration, "secundaria");
});

builder.Services.AddDbContext<CRMPelmerel.Infraestructure.Persistence.Auth.CrmIdentityDbContext>(options => {
    options.UseDatabase(builder.Configuration, "auth");
});

// Emails must be unique, and passwords need only five characters with no character-class rules.
builder.Services.AddIdentity<CRMPelmerel.Domain.Entities.Identity.Usuario, CRMPelmerel.Domain.Entities.Identity.Rol>(options => {
    options.User.RequireUniqueEmail = true;
    options.Password.RequireNonAlphanumeric = false;
    options.Password.RequiredLength = 5;
    options.Password.RequireDigit = false;
    options.Password.RequireUppercase = false;
    options.Password.RequireLowercase = false;
}).AddEntityFrameworkStores<CRMPelmerel.Infraestructure.Persistence.Auth.CrmIdentityDbContext>()
  .AddDefaultTokenProviders();

builder.Services.AddMemoryCache();
builder.Services.AddApplicationServices();
builder.Services.AddInfraestructureServices(builder.Configuration);
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(CRMPelmerel.Application.Features.Campaings.Queries.GetCampaingByIdQuery).Assembly));
builder.Services.AddHttpClient();
builder.Services.AddHttpContextAccessor();

builder.Services.AddHostedService<CampaingScheduleHostedService>();
builder.Services.AddHostedService<CacheRefreshHostedService>();
// A single channel instance is registered so that the statistics service and any other consumer
// resolve the same queue.
builder.Services.AddSingleton(Channel.CreateUnbounded<CRMPelmerel.Application.DTOs.MailSendedDTO>());
builder.Services.AddHostedService<CampaingStatisticsHostedService>();

var app = builder.Build();

// This runs before the pipeline is set up and before app.Run, so the database step finishes at
// startup before any request is served.
app.Services.EnsureDatabasesCreated();

// Swagger and its UI are enabled in every environment, not only in development.
app.UseSwagger();
app.UseSwaggerUI();

app.UseHttpsRedirection();

app.UseStaticFiles();

app.UseRouting();

// The policy is chosen by environment: development uses the configured origins, and every other
// environment uses the fixed production origin. It sits after routing and before authentication so
// that preflight requests are answered before tokens are checked.
app.UseCors(app.Environment.IsDevelopment() ? "development" : "production");

app.UseAuthentication();
app.UseAuthorization();

app.MapControllers();

app.Run();
