using CRMPelmerel.Application.Contracts.Persistence;
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.Contracts.Services;

namespace CRMPelmerel.Infraestructure.Repositories;

public class CampaingScheduleUnitOfWork : ICampaingScheduleUnitOfWork
{
    /// <summary>
    /// Bundles the services a campaign run needs into one object. Each property resolves its
    /// service from this provider on every access, rather than holding an instance.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;

    public CampaingScheduleUnitOfWork(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// The class is registered as scoped, so this is the scope's provider, and each read of a
    /// property returns that scope's single instance of the service.
    /// </summary>
    public ICampaingScheduleRepository CampaingScheduleService => _serviceProvider.GetRequiredService<ICampaingScheduleRepository>();
    public ITemplatesRepository TemplatesRepository => _serviceProvider.GetRequiredService<ITemplatesRepository>();
    public ITemplateReader TemplateReader => _serviceProvider.GetRequiredService<ITemplateReader>();
    public ICampaingConditionsService CampaingConditionsService => _serviceProvider.GetRequiredService<ICampaingConditionsService>();
    public IDataSourceRepository DataSourceRepository => _serviceProvider.GetRequiredService<IDataSourceRepository>();
    public IExecutionMetadataRepository ExecutionMetadataRepository => _serviceProvider.GetRequiredService<IExecutionMetadataRepository>();
}
