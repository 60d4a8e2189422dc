/*
 * Maps the creation DTO onto a new CampaingDataSourceCAB entity and saves it through the CRM
 * context. The command returns nothing, so the caller gets no generated id back.
 */
using CRMPelmerel.Application.DTOs.DataSources;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.DataSources.Commands;

public class CreateDataSourceCommand : IRequest
{
    public DataSourceCreationDTO DataSourceCreationDTO { get; set; }
}

public class CreateDataSourceCommandHandler : IRequestHandler<CreateDataSourceCommand>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateDataSourceCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task Handle(CreateDataSourceCommand request, CancellationToken cancellationToken)
    {
        // If the mapped entity carries Details rows, Add tracks them too, so one save inserts the
        // header and its rows together.
        _context.CampaingDataSourceCABs.Add(_mapper.Map<CampaingDataSourceCAB>(request.DataSourceCreationDTO));
        await _context.SaveChangesAsync();
    }
}
