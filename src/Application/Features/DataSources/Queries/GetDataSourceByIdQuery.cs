/*
 * Fetches one data source with its detail rows by passing the id to
 * IDataSourceRepository.GetFullById.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.DTOs.DataSources;

namespace CRMPelmerel.Application.Features.DataSources.Queries;

public class GetDataSourceByIdQuery : IRequest<DataSourceCabFullDTO>
{
    public int Id { get; set; }
}

public class GetDataSourceByIdQueryHandler : IRequestHandler<GetDataSourceByIdQuery, DataSourceCabFullDTO>
{
    private readonly IDataSourceRepository _dataSourceRepository;

    public GetDataSourceByIdQueryHandler(IDataSourceRepository dataSourceRepository)
    {
        _dataSourceRepository = dataSourceRepository;
    }

    public async Task<DataSourceCabFullDTO> Handle(GetDataSourceByIdQuery request, CancellationToken cancellationToken)
    {
        // That call loads Details, maps the result to DataSourceCabFullDTO and throws
        // NotFoundException<int> for an unknown id, and the exception passes through here
        // unchanged.
        return await _dataSourceRepository.GetFullById(request.Id);
    }
}
