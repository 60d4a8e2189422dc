/*
 * Returns the available conditions for a destination by sending GetConditionsQuery through
 * MediatR.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Features.Conditions.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class ConditionsController : ControllerBase
    {
        private readonly IMediator _mediator;

        public ConditionsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        /// <summary>
        /// Destination defaults to CLIENT when the query string omits it. The handler's list
        /// converts implicitly to ActionResult, and any exception propagates.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<List<ConditionDTO>>> GetConditions([FromQuery] string Destination = "CLIENT")
        {
            var conditions = await _mediator.Send(new GetConditionsQuery() { Destination = Destination });
            return conditions;
        }
    }
}
