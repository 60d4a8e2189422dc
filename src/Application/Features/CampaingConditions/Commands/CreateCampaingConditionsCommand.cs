/*
 * Creates several campaign conditions in one request. The handler maps the DTO list to
 * CampaingCondition entities with AutoMapper, adds them all, saves once, and maps the saved
 * entities back to DTOs.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.CampaingConditions.Commands;

public class CreateCampaingConditionsCommand : IRequest<List<CampaingConditionDTO>>
{
    public CreateCampaingConditionsCommand(List<CreateCampaingConditionDTO> createCampaingConditionDTOs)
    {
        CreateCampaingConditionDTOs = createCampaingConditionDTOs;
    }

    public List<CreateCampaingConditionDTO> CreateCampaingConditionDTOs { get; }
}

public class CreateCampaingConditionsCommandHandler : IRequestHandler<CreateCampaingConditionsCommand, List<CampaingConditionDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateCampaingConditionsCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingConditionDTO>> Handle(CreateCampaingConditionsCommand request, CancellationToken cancellationToken)
    {
        var conditions = _mapper.Map<List<CampaingCondition>>(request.CreateCampaingConditionDTOs);
        _context.CampaingConditions.AddRange(conditions);
        await _context.SaveChangesAsync();
        // The entities are mapped after SaveChangesAsync, so any store-generated Ids appear in the
        // returned DTOs. An empty input list saves nothing and returns an empty list.
        return _mapper.Map<List<CampaingConditionDTO>>(conditions);
    }
}
