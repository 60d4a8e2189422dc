/*
 * A MediatR request that carries a list of campaign conditions and is answered with an untyped
 * object.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using MediatR;

namespace CRMPelmerel.Controllers
{
    internal class GetClientsDataQuery : IRequest<object>
    {
        public List<CreateCampaingConditionDTO> CreateCampaingConditionDTO { get; set; }
    }
}
