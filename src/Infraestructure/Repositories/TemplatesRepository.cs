/*
 * Finds the template attached to a schedule with two queries: first the schedule's TemplateId,
 * then the Template that has that id.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Infraestructure.Repositories;

public class TemplatesRepository : ITemplatesRepository
{
    private readonly CrmDbContext _context;

    public TemplatesRepository(CrmDbContext context)
    {
        _context = context;
    }

    public async Task<Template?> GetTemplateFromScheduleId(int scheduleId)
    {
        var templateId = await _context.CampaingSchedules.Where(s => s.Id == scheduleId).Select(s => s.TemplateId).FirstOrDefaultAsync();
        // An unknown scheduleId gives a null templateId, which matches no template, so the method
        // returns null.
        return await _context.Templates.FirstOrDefaultAsync(t => t.Id == templateId);
    }
}
