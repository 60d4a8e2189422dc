/*
 * Exposes read-only endpoints for campaign execution metadata. Each action packs its route values
 * into a MediatR query and returns the handler's list unchanged, so lookup and filtering happen in
 * the handlers.
 */
using CRMPelmerel.Application.DTOs;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Application.Features.CampaingMetadata.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class CampaingMetadataController : ControllerBase
    {
        private readonly IMediator _mediator;

        public CampaingMetadataController(IMediator mediator)
        {
            _mediator = mediator;
        }

        /// <summary>
        /// There is no try/catch, so any handler exception propagates to the ASP.NET Core pipeline
        /// instead of being mapped to a status code here.
        /// </summary>
        [HttpGet("{campaingId}")]
        public async Task<List<CampaingExecutionMetadataDTO>> GetMetadataForCampaing(
            [FromRoute] string campaingId
        )
        {
            var campaingExecutions = await _mediator.Send(
                new GetMetadataForCampaingQuery { CampaingId = campaingId }
            );
            return campaingExecutions;
        }

        /// <summary>
        /// executionId is bound as int, so a non-numeric segment fails model binding and
        /// [ApiController] answers 400 before the handler runs.
        /// </summary>
        [HttpGet("{campaingId}/{executionId}")]
        public async Task<List<CampaingExecutionDetailDTO>> GetDetails(
            [FromRoute] string campaingId,
            [FromRoute] int executionId
        )
        {
            var campaingExecutions = await _mediator.Send(
                new GetCampaingExecutionDetailQuery { CampaingId = campaingId, ExecutionId = executionId }
            );
            return campaingExecutions;
        }


    }
}
