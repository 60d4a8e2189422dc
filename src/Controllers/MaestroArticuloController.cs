/*
 * Returns the article master rows that have a non-empty description and model at GET
 * api/MaestroArticulo. It answers 404 when none match and 500 with the exception message on
 * failure.
 */
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class MaestroArticuloController : ControllerBase
    {
        private AplicationDbContent _context;
        public MaestroArticuloController(AplicationDbContent context)
        {
            _context = context;
        }


        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                // Rows whose Descripcion or Modelo equals the empty string are dropped. Distinct
                // then merges rows equal in every mapped column. AsNoTracking keeps the results
                // out of the change tracker, since they are only serialized.
                var query = _context.Maestro_Articulo
                    .Where(a => a.Descripcion != "" && a.Modelo != "")
                    .Distinct()
                    .AsNoTracking();

                // AnyAsync and ToListAsync each run their own query, so a non-empty result costs
                // two database round trips.
                if (!await query.AnyAsync())
                {
                    return NotFound("No se encontraron artículos con descripción y modelo válidos.");
                }

                var lista = await query.ToListAsync();
                return Ok(lista);
            }
            catch (SqlException sqlEx)
            {
                return StatusCode(500, $"Error de base de datos: {sqlEx.Message}");
            }
            catch (Exception ex)
            {
                return StatusCode(500, $"Error interno del servidor: {ex.Message}");
            }
        }

    }
}
