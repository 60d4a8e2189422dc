/*
 * Loads one data source by int id, together with its detail rows.
 */
using CRMPelmerel.Application.DTOs.DataSources;

namespace CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;

public interface IDataSourceRepository
{
    Task<DataSourceCabFullDTO> GetFullById(int id);
}
