/*
 * Persists one CampaingExecutionMetadata entity and returns no result.
 */
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;

public interface IExecutionMetadataRepository
{
    Task AddExecutionMetadata(CampaingExecutionMetadata executionMetadata);
}
