/*
 * Exposes campaign-condition operations over HTTP by turning each request into a MediatR command
 * or query and returning the handler's result unchanged. All four actions share the single
 * injected IMediator, and the controller keeps no other state and does no validation or mapping of
 * its own.
 */
using System.Threading.Tasks;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Features.CampaingConditions.Commands;
using CRMPelmerel.Application.Features.CampaingConditions.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;


namespace CRMPelmerel.Controllers
{

    /// <summary>
    /// ApiController makes complex parameters such as the DTO lists bind from the JSON body and
    /// answers model-binding failures with 400 before an action runs. The route resolves to
    /// api/CampaingConditions.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public class CampaingConditionsController : ControllerBase
    {

        private readonly IMediator _mediator;

        public CampaingConditionsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost]
        public async Task<List<CampaingConditionDTO>> AddCampaingConditions(List<CreateCampaingConditionDTO> createCampaingConditionDTOs)
        {
            var campaingConditions = await _mediator.Send(new CreateCampaingConditionsCommand(createCampaingConditionDTOs));
            return campaingConditions;
        }

        [HttpGet("{Id}")]
        public async Task<List<CampaingConditionDTO>> GetConditionsForCampaing(string Id)
        {
            // The route segment is passed through as a string with no conversion, so any value
            // reaches the query as the campaign id.
            var result = await _mediator.Send(new GetCampaingConditionsQuery { CampaingId = Id });
            return result;
        }

        [HttpPost("project")]
        public async Task<CampaingConditionsProjectionDTO> ProjectConditions(List<CreateCampaingConditionDTO> createCampaingConditionDTOs, [FromQuery]bool isCampaing = false, [FromQuery]bool isPhoneCampaing = false)
        {
            // Both flags come from the query string and default to false when omitted. For
            // example, POST api/CampaingConditions/project?isPhoneCampaing=true sends isCampaing
            // false and IsPhoneCampaing true along with the body list.
            var result = await _mediator.Send(new ProjectCampaingConditionQuery { CreateCampaingConditionDTOs = createCampaingConditionDTOs, isCampaing = isCampaing, IsPhoneCampaing = isPhoneCampaing});
            return result;
        }

        [HttpPost("project-employee")]
        public async Task<CampaingConditionsProjectionDTO> ProjectConditionEmployee(List<CreateCampaingConditionDTO> createCampaingConditionDTOs, [FromQuery]bool isCampaing = false)
        {
            // Unlike the project endpoint, this one has no phone flag, so only isCampaing is
            // forwarded with the list.
            var result = await _mediator.Send(new ProjectCampaingConditionEmployeeQuery { CreateCampaingConditionDTOs = createCampaingConditionDTOs, isCampaing = isCampaing });
            return result;
        }


    }

}
