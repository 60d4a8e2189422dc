/*
 * Counts the detail rows that belong to one data source header and wraps the number in
 * DataSourceClientsCountDTO.
 */
using CRMPelmerel.Application.DTOs.DataSources;

namespace CRMPelmerel.Application.Features.DataSources.Queries;

public class GetDataSourceClientsCountQuery : IRequest<DataSourceClientsCountDTO>
{
    public int DataSourceId { get; set; }
}

public class GetDataSourceClientsCountQueryHandler : IRequestHandler<GetDataSourceClientsCountQuery, DataSourceClientsCountDTO>
{
    private readonly CrmDbContext _context;

    public GetDataSourceClientsCountQueryHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task<DataSourceClientsCountDTO> Handle(GetDataSourceClientsCountQuery request, CancellationToken cancellationToken)
    {
        // The count runs in the database. An unknown or empty data source gives 0 rather than an
        // error, unlike the by-id query.
        var count = await _context.CampaingDataSourceDETs.CountAsync(d => d.CampaingDataSourceCABId == request.DataSourceId);
        return new DataSourceClientsCountDTO { Count = count };
    }
}
