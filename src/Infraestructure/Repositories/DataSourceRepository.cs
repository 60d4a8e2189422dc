/*
 * Loads one data source header with its Details and maps it to DataSourceCabFullDTO. When no
 * header has that id, NotFoundException<int> is thrown.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.DTOs.DataSources;

namespace CRMPelmerel.Infraestructure.Repositories;

public class DataSourceRepository : IDataSourceRepository
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public DataSourceRepository(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<DataSourceCabFullDTO> GetFullById(int id)
    {
        // Include is needed here, because without it Details stays the empty list from the entity
        // initializer.
        var dataSource = await _context.CampaingDataSourceCABs.Include(d => d.Details).FirstOrDefaultAsync(d => d.Id == id)
            ?? throw new NotFoundException<int>(id);
        return _mapper.Map<DataSourceCabFullDTO>(dataSource);
    }
}
