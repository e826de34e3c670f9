/*
 * Builds an AutoMapper mapper that maps Maestro, Ciudad, Departamento and Sexo into the shared
 * DataMaster shape, copying Nombre and Id, and maps Maestro into DataSelectMaster. All maps are
 * registered in one configuration before the mapper is created.
 */
using Api.Models;
using AutoMapper;
using Entidades;

namespace Api.Helpers
{
    public class MapperMaestroHelper
    {


        /// <summary>
        /// Each call builds a new configuration and mapper, so the setup cost is paid on every
        /// call.
        /// </summary>
        public static IMapper ObtenerMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Maestro, DataMaster>()
                    .ForMember(dto => dto.Nombre, opt => opt.MapFrom(src => src.Nombre))
                    .ForMember(dto => dto.Id, opt => opt.MapFrom(src => src.Id));
                cfg.CreateMap<Ciudad, DataMaster>()
                    .ForMember(dto => dto.Nombre, opt => opt.MapFrom(src => src.Nombre))
                    .ForMember(dto => dto.Id, opt => opt.MapFrom(src => src.Id));
                cfg.CreateMap<Departamento, DataMaster>()
                    .ForMember(dto => dto.Nombre, opt => opt.MapFrom(src => src.Nombre))
                    .ForMember(dto => dto.Id, opt => opt.MapFrom(src => src.Id));
                cfg.CreateMap<Sexo, DataMaster>()
                    .ForMember(dto => dto.Nombre, opt => opt.MapFrom(src => src.Nombre))
                    .ForMember(dto => dto.Id, opt => opt.MapFrom(src => src.Id));

                // Only Maestro has a map to DataSelectMaster, and here Nombre fills Text rather
                // than a Nombre member.
                cfg.CreateMap<Maestro, DataSelectMaster>()
                     .ForMember(dto => dto.Text, opt => opt.MapFrom(src => src.Nombre))
                    .ForMember(dto => dto.Id, opt => opt.MapFrom(src => src.Id)); 

            });



            return config.CreateMapper();


        }
    }
}
