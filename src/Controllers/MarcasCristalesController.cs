/*
 * Returns every distinct crystal brand row at GET api/MarcasCristales. There is no column filter.
 * It answers 404 when the table yields nothing and 500 carrying the exception message on failure.
 */
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Controllers;

[Route("api/[controller]")]
[ApiController]
public class MarcasCristalesController : ControllerBase
{
    private AplicationDbContent _context;

    public MarcasCristalesController(AplicationDbContent context)
    {
        _context = context;
    }

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        try
        {
            // With no Where clause, Distinct alone decides the output, merging only rows equal in
            // every mapped column.
            var query = _context.MarcasCristales
                .Distinct()
                .AsNoTracking();

            // The existence check is a separate round trip before the list is loaded.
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
