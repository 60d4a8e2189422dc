/*
 * Returns every data source header as a DataSourceCabDTO. The whole table is loaded and then
 * mapped.
 */
using CRMPelmerel.Application.DTOs.DataSources;

namespace CRMPelmerel.Application.Features.DataSources.Queries;

public class GetAllDataSourcesQuery : IRequest<List<DataSourceCabDTO>>
{
}

public class GetAllDataSourcesQueryHandler : IRequestHandler<GetAllDataSourcesQuery, List<DataSourceCabDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetAllDataSourcesQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<DataSourceCabDTO>> Handle(GetAllDataSourcesQuery request, CancellationToken cancellationToken)
    {
        // Details are not included in the query, so they reach the mapper as the empty list set by
        // the entity initializer.
        return _mapper.Map<List<DataSourceCabDTO>>(await _context.CampaingDataSourceCABs.ToListAsync());
    }
}
