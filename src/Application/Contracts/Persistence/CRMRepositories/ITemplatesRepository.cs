/*
 * Looks up the Template tied to a schedule id, or returns null.
 */
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;

public interface ITemplatesRepository
{
    Task<Template?> GetTemplateFromScheduleId(int scheduleId);
}
