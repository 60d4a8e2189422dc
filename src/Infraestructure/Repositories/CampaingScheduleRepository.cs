/*
 * Decides which campaigns are due and records each send. The same readiness rule picks due
 * schedules when listing active campaigns and again when stamping LastSent afterwards. Run numbers
 * continue from the highest ExecutionId stored for the campaign, and every time check uses local
 * DateTime.Now.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Infraestructure.Repositories;

public class CampaingScheduleRepository : ICampaingScheduleRepository
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CampaingScheduleRepository(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingDTO>> GetReadyToSendCampaings()
    {
        var campaings = await _context.Campaings.AsNoTracking()
            .Include(c => c.CampaingSchedules)
            .Include(c => c.CampaingConditions)
            .Where(c => c.Active)
            .ToListAsync();
        // Readiness is checked after loading, because IsReady is a C# method the query cannot
        // translate to SQL.
        var ready = campaings.Where(c => c.CampaingSchedules.Any(IsReady)).ToList();
        foreach (var campaing in ready)
        {
            // Sorting on !IsReady puts due schedules first, since false sorts before true. The
            // stable sort keeps their original order otherwise.
            campaing.CampaingSchedules = campaing.CampaingSchedules.OrderBy(s => !IsReady(s)).ToList();
        }

        return _mapper.Map<List<CampaingDTO>>(ready);
    }

    public async Task<int> GetExecutionId(string campaingId)
    {
        var last = await _context.CampaingExecutionMetadata.Where(m => m.CampaingId == campaingId).MaxAsync(m => (int?)m.ExecutionId);
        // The cast to int? makes MaxAsync return null on no rows instead of throwing. A first run
        // therefore gets 1, and after runs 1 and 2 the next gets 3.
        return (last ?? 0) + 1;
    }

    public async Task UpdateLastSent(string campaingId)
    {
        var schedules = await _context.CampaingSchedules.Where(s => s.CampaingId == campaingId).ToListAsync();
        // First throws if no schedule is due at this moment.
        schedules.First(IsReady).LastSent = DateTime.Now;
        await _context.SaveChangesAsync();
    }

    private static bool IsReady(CampaingSchedule schedule)
    {
        var now = DateTime.Now;
        // For example, a schedule last sent 3 days ago with FrequencyDays 7 waits 4 more days.
        return schedule.StartDate <= now
            && (schedule.EndDate == null || schedule.EndDate > now)
            && (schedule.LastSent == null || (schedule.FrequencyDays > 0 && schedule.LastSent.Value.AddDays(schedule.FrequencyDays) <= now));
    }
}
