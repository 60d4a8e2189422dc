/*
 * Handles campaign reads, creation, full creation, testing, updates and status changes over HTTP
 * by wrapping each body or route value in a MediatR command or query and mapping the outcome to a
 * status code. Error handling differs per action. Some actions turn any exception into 400, some
 * map only NotFoundException<string> to 404 and let the rest propagate, and the status change
 * rethrows everything. The create action's Location header depends on GetCampaingById keeping its
 * name and its Id route parameter.
 */
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Application.Features.Campaings.Commands;
using CRMPelmerel.Application.Features.Campaings.Queries;
using CRMPelmerel.Application.Responses;
using CRMPelmerel.Shared.Exceptions;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class CampaingsController : ControllerBase
    {
        private readonly IMediator _mediator;
        private readonly ILogger<CampaingsController> _logger;

        public CampaingsController(IMediator mediator, ILogger<CampaingsController> logger)
        {
            _mediator = mediator;
            _logger = logger;
        }

        /// <summary>
        /// The NotFoundException&lt;string&gt; clause comes before the general one, so a missing
        /// campaign becomes 404 carrying ex.Id. Any other exception is logged and returned as 400
        /// with its message.
        /// </summary>
        [HttpGet("{Id}")]
        public async Task<ActionResult<CampaingDTO>> GetCampaingById(string Id)
        {
            try
            {
                var campaing = await _mediator.Send(new GetCampaingByIdQuery() { Id = Id });
                return Ok(campaing);
            }
            catch (NotFoundException<string> ex)
            {
                return NotFound($"Entity not found with Id: {ex.Id}");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        public async Task<ActionResult<CampaingDTO>> CreateCampaing(CampaingCreationDTO campaingCreationDTO)
        {
            try
            {
                var campaing = await _mediator.Send(
                    new CreateCampaingCommand() { CampaingCreationDTO = campaingCreationDTO }
                );
                // Returns 201 with a Location built from the GetCampaingById action. The anonymous
                // object's Id property must match that action's {Id} route parameter, so renaming
                // either breaks URL generation.
                return CreatedAtAction("GetCampaingById", new { campaing.Id }, campaing);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// Unlike the other catch-all actions, this one does not log failures, but any exception
        /// still becomes 400 with its message.
        /// </summary>
        [HttpPost("full")]
        public async Task<ActionResult> CreateCampaingWithAllProperties(CreateCampaingWithAllPropertiesDTO createCampaingWithAllPropertiesDTO)
        {
            try
            {
                await _mediator.Send(
                    new CreateCampaingFullCommand() { CreateCampaingWithAllPropertiesDTO = createCampaingWithAllPropertiesDTO }
                );
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        public async Task<ActionResult<List<CampaingDTO>>> GetCampaings()
        {
            try
            {
                var campaings = await _mediator.Send(new GetCampaingsQuery());
                return Ok(campaings);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Only NotFoundException&lt;string&gt; is caught, and it becomes an empty 404; any other
        /// exception propagates to the pipeline.
        /// </summary>
        [HttpDelete("{campaingId}")]
        public async Task<ActionResult> DeleteCampaing(string campaingId)
        {
            try
            {
                await _mediator.Send(new DeleteCampaingCommand { Id = campaingId });
                return Ok();
            }
            catch (NotFoundException<string>)
            {
                return NotFound();
            }
        }

        /// <summary>
        /// Uses the same mapping as delete: a missing entity gives an empty 404, other exceptions
        /// propagate, and success returns 200 without a body.
        /// </summary>
        [HttpPost("test")]
        public async Task<ActionResult> TestCampaing(TestCampaingDTO testCampaingDTO)
        {
            try
            {
                await _mediator.Send(new TestCampaingCommand { TestCampaingDTO = testCampaingDTO });
                return Ok();
            }
            catch (NotFoundException<string>)
            {
                return NotFound();
            }
        }

        /// <summary>
        /// The id comes from the route and the body reuses the full-creation DTO. Both go to the
        /// command together, and any exception is logged and returned as 400.
        /// </summary>
        [HttpPut("{id}")]
        public async Task<ActionResult> UpdateCampaing([FromRoute] string id, CreateCampaingWithAllPropertiesDTO createCampaingWithAllPropertiesDTO)
        {
            try
            {
                await _mediator.Send(new UpdateCampaingCommand { CreateCampaingWithAllPropertiesDTO = createCampaingWithAllPropertiesDTO, Id = id });
                return Ok();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(ex.Message);
            }
        }

        [HttpPost("changeStatus/{id}")]
        public async Task<ActionResult> UpdateCampaingStatus([FromRoute] string id)
        {
            try
            {
                await _mediator.Send(new UpdateCampaingStatusCommand { Id = id });
                return Ok();
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception with its original stack trace, so it reaches
                // the pipeline just as if there were no catch.
                throw;
            }
        }
    }

}
