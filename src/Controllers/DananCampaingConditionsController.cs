/*
 * Forwards a set of conditions to ProjectDananCampaingCommand through MediatR and returns the
 * handler's projection DTO unchanged.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.DTOs.DananCampaings;
using CRMPelmerel.Application.Features.DananCampaings.Commands;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class DananCampaingConditionsController : ControllerBase
    {
        private readonly IMediator _mediator;

        public DananCampaingConditionsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost("project")]
        public async Task<CampaingConditionsProjectionDTO> ProjectDananCampaingConditions(DananCampaingProjectionRequestDTO dananCampaingProjectionRequestDTO)
        {
            // A new request DTO is built with only Conditions copied from the body, so any other
            // property the client sends never reaches the handler.
            var request = new DananCampaingProjectionRequestDTO 
            {
                Conditions = dananCampaingProjectionRequestDTO.Conditions,
            };
            var response = await _mediator.Send(
                new ProjectDananCampaingCommand { RequestDTO = request });

            return response;
        }

    }
}
