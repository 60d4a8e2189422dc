/*
 * Registers AutoMapper with every object mapping the application uses, matching properties by
 * name. Entities map to DTOs for reading, and creation or update DTOs map to entities for writing.
 * Each mapping works only in the direction declared, unless ReverseMap adds the opposite one.
 */
using CRMPelmerel.Application.DTOs;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Application.DTOs.DananCampaings;
using CRMPelmerel.Application.DTOs.DataSources;
using CRMPelmerel.Application.DTOs.Sucursals;
using CRMPelmerel.Application.DTOs.Tags;
using CRMPelmerel.Application.DTOs.Templates;
using CRMPelmerel.Domain.Entities;
using CRMPelmerel.Domain.Entities.Identity;
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Mappings;

public static class AutoMapperConfig
{
    public static void AgregarMapeos(IServiceCollection services)
    {
        services.AddAutoMapper(cfg =>
        {
            cfg.CreateMap<Campaing, CampaingDTO>();
            cfg.CreateMap<CampaingCreationDTO, Campaing>();
            cfg.CreateMap<CreateCampaingWithAllPropertiesDTO, Campaing>();
            cfg.CreateMap<CampaingSchedule, CampaingScheduleDTO>();
            cfg.CreateMap<CampaingScheduleCreationDTO, CampaingSchedule>();
            cfg.CreateMap<CampaingCondition, CampaingConditionDTO>();
            cfg.CreateMap<CreateCampaingConditionDTO, CampaingCondition>();
            cfg.CreateMap<Condition, ConditionDTO>();
            cfg.CreateMap<CampaingExecutionMetadata, CampaingExecutionMetadataDTO>();
            cfg.CreateMap<CampaingExecutionDetail, CampaingExecutionDetailDTO>();
            cfg.CreateMap<CampaingDataSourceCAB, DataSourceCabDTO>();
            // A data source header has two read shapes: a summary, and a full one that includes
            // its details.
            cfg.CreateMap<CampaingDataSourceCAB, DataSourceCabFullDTO>();
            cfg.CreateMap<DataSourceCreationDTO, CampaingDataSourceCAB>();
            // Detail rows map both ways, so details sent in a request become entities and stored
            // details come back as DTOs.
            cfg.CreateMap<CampaingDataSourceDET, DataSourceDetailDTO>().ReverseMap();
            cfg.CreateMap<DananCampaing, DananCampaingDTO>();
            cfg.CreateMap<DananCampaingCreationDTO, DananCampaing>();
            cfg.CreateMap<Template, TemplateDTO>();
            cfg.CreateMap<TemplateSMS, TemplateSMSDTO>();
            cfg.CreateMap<TemplateCreationSMSControllerDTO, TemplateSMS>();
            cfg.CreateMap<Tag, TagDTO>();
            cfg.CreateMap<Sucursal, SucursalDTO>();
            cfg.CreateMap<Usuario, UserProfileDTO>();
            // UserName is not matched by name from UserDTO; it is filled with the Email value
            // instead.
            cfg.CreateMap<UserDTO, Usuario>().ForMember(u => u.UserName, o => o.MapFrom(d => d.Email));
        });
    }
}
