/*
 * Lists branches from SqlServerRepoDbContext and maps them to SucursalDTO. When Filter is set,
 * only branches whose Nombre contains it are returned.
 */
using CRMPelmerel.Application.DTOs.Sucursals;
using CRMPelmerel.Infraestructure.Persistence.SqlServerRepo;

namespace CRMPelmerel.Application.Features.Sucursals.Queries;

public class GetSucursalsQuery : IRequest<List<SucursalDTO>>
{
    public string? Filter { get; set; }
}

public class GetSucursalsQueryHandler : IRequestHandler<GetSucursalsQuery, List<SucursalDTO>>
{
    private readonly SqlServerRepoDbContext _context;
    private readonly IMapper _mapper;

    public GetSucursalsQueryHandler(SqlServerRepoDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<SucursalDTO>> Handle(GetSucursalsQuery request, CancellationToken cancellationToken)
    {
        // A null Filter short-circuits the predicate, so every branch comes back. With Filter
        // "Cen", only names that contain "Cen" match, and the database collation decides case
        // sensitivity.
        var sucursales = await _context.Sucursales
            .Where(s => request.Filter == null || s.Nombre!.Contains(request.Filter))
            .ToListAsync();
        return _mapper.Map<List<SucursalDTO>>(sucursales);
    }
}
