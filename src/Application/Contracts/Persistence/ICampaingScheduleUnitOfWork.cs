/*
 * Groups six collaborators behind getters only: the schedule, template, data-source and
 * execution-metadata stores, the template reader and the conditions service. The schedule store is
 * exposed under the name CampaingScheduleService.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.Contracts.Services;

namespace CRMPelmerel.Application.Contracts.Persistence;

public interface ICampaingScheduleUnitOfWork
{
    ICampaingScheduleRepository CampaingScheduleService { get; }
    ITemplatesRepository TemplatesRepository { get; }
    ITemplateReader TemplateReader { get; }
    ICampaingConditionsService CampaingConditionsService { get; }
    IDataSourceRepository DataSourceRepository { get; }
    IExecutionMetadataRepository ExecutionMetadataRepository { get; }
}
