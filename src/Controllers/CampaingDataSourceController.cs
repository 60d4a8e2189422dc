/*
 * Serves data-source creation, listing, lookup, deletion and client counting by sending one
 * MediatR request per action through the injected IMediator. Write actions return an empty 200
 * once the handler finishes. Read actions return the handler's object, which ActionResult<T> wraps
 * implicitly.
 */
using System.Threading.Tasks;
using CRMPelmerel.Application.DTOs.DataSources;
using CRMPelmerel.Application.Features.DataSources.Commands;
using CRMPelmerel.Application.Features.DataSources.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;


namespace CRMPelmerel.Controllers
{

    [ApiController]
    [Route("api/[controller]")]
    public class CampaingDataSourceController : ControllerBase
    {

        private readonly IMediator _mediator;

        public CampaingDataSourceController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost]
        public async Task<ActionResult> CreateDataSource(DataSourceCreationDTO dataSourceCreationDTO)
        {
            // Nothing from the command is returned, so the caller only learns that creation did
            // not throw.
            await _mediator.Send(new CreateDataSourceCommand { DataSourceCreationDTO = dataSourceCreationDTO });
            return Ok();
        }

        [HttpGet]
        public async Task<ActionResult<List<DataSourceCabDTO>>> GetAll()
        {
            var result = await _mediator.Send(new GetAllDataSourcesQuery());
            return result;
        }


        /// <summary>
        /// The id is an int route value. A non-numeric segment fails binding, and ApiController
        /// answers 400 without calling the handler.
        /// </summary>
        [HttpGet("{Id}")]
        public async Task<ActionResult<DataSourceCabFullDTO>> GetById(int Id)
        {
            var result = await _mediator.Send(new GetDataSourceByIdQuery { Id = Id });
            return result;
        }


        [HttpDelete("{Id}")]
        public async Task<ActionResult> DeleteById(int Id)
        {
            // Ok is reached only when the command completes; an exception from the handler
            // propagates instead.
            await _mediator.Send(new DeleteDataSourceCommand { Id = Id });
            return Ok();
        }

        /// <summary>
        /// Get clients count for data source
        /// </summary>
        /// <param name="Id">Data source id</param>
        /// <returns>Returns a DataSourceClientsCountDTO</returns>
        [HttpGet("{Id}/count")]
        public async Task<ActionResult<DataSourceClientsCountDTO>> GetDataSourceClientsCount([FromRoute] int Id)
        {
            // The route Id becomes the query's DataSourceId.
            var result = await _mediator.Send(new GetDataSourceClientsCountQuery { DataSourceId = Id });
            return result;
        }

    }

}
