/*
 * Lists the ComisionesCrisMarca rows, with duplicates removed and without change tracking, or
 * answers 404 when there are none. No filter is applied to the rows.
 */
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ComisionesCrisMarcaController : ControllerBase
    {
        private readonly AplicationDbContent _context;

        public ComisionesCrisMarcaController(AplicationDbContent context)
        {
            _context = context;
        }

        // GET: api/ComisionesCrisMarca
        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                var query = _context.ComisionesCrisMarca
                    .Distinct()
                    .AsNoTracking();

                // The emptiness check and the load are two database round trips, and the 404 is
                // returned before any rows are read.
                if (!await query.AnyAsync())
                {
                    return NotFound("No se encontraron artículos con descripción y modelo válidos.");
                }

                var lista = await query.ToListAsync();
                return Ok(lista);
            }
            catch (SqlException dbEx)
            {
                // Database errors and all other exceptions both map to 500 with the exception
                // message appended. The SqlException clause has to precede the general Exception
                // clause.
                return StatusCode(500, "Error de base de datos: " + dbEx.Message);
            }
            catch (Exception ex)
            {
                return StatusCode(500, "Error interno del servidor: " + ex.Message);
            }
        }
    }
}
