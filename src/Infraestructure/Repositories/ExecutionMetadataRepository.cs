/*
 * Appends one execution metadata row and saves it at once, so each call is a separate database
 * write.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Infraestructure.Repositories;

public class ExecutionMetadataRepository : IExecutionMetadataRepository
{
    private readonly CrmDbContext _context;

    public ExecutionMetadataRepository(CrmDbContext context)
    {
        _context = context;
    }

    public async Task AddExecutionMetadata(CampaingExecutionMetadata executionMetadata)
    {
        // The row is only tracked until the following save.
        await _context.CampaingExecutionMetadata.AddAsync(executionMetadata);
        await _context.SaveChangesAsync();
    }
}
