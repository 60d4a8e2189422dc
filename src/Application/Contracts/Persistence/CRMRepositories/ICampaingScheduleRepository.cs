/*
 * Campaign schedule store: it lists campaigns ready to send, gets an execution id per campaign,
 * and updates the last-sent value.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;

public interface ICampaingScheduleRepository
{
    Task<List<CampaingDTO>> GetReadyToSendCampaings();
    Task<int> GetExecutionId(string campaingId);
    Task UpdateLastSent(string campaingId);
}
