/*
 * Builds an AutoMapper mapper that converts user and person entities to their list and update
 * models and back. Nested person data is flattened into the models. On the way back to entities,
 * related records such as sex, document type, city and roles are rebuilt as stub entities that
 * carry only an Id. Small null-tolerant helpers read Ids from optional relations.
 */
using Api.Models;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;

namespace Api.Helpers
{
    public class MapperUsuarioHelper
    {
        /// <summary>
        /// Each call builds a new configuration and a new mapper.
        /// </summary>
        public static IMapper ObtenerMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                // The user's Persona and its TipoDocumento feed the list row, which shows the
                // document type's Nombre rather than its Id.
                cfg.CreateMap<Entidades.Usuario, UsuarioListadoModel>()
                    .ForMember(dto => dto.TipoDocumento, opt => opt.MapFrom(src => src.Persona.TipoDocumento.Nombre))
                    .ForMember(dto => dto.NumeroDocumento, opt => opt.MapFrom(src => src.Persona.NumeroDocumento))
                    .ForMember(dto => dto.PrimerNombre, opt => opt.MapFrom(src => src.Persona.PrimerNombre))
                    .ForMember(dto => dto.SegundoNombre, opt => opt.MapFrom(src => src.Persona.SegundoNombre))
                    .ForMember(dto => dto.PrimerApellido, opt => opt.MapFrom(src => src.Persona.PrimerApellido))
                    .ForMember(dto => dto.SegundoApellido, opt => opt.MapFrom(src => src.Persona.SegundoApellido));


                // Each role Id becomes a UsuarioRol whose Rol holds only that Id, so [2, 5] gives
                // two links.
                cfg.CreateMap<UsuarioUpdateModel, Entidades.Usuario>()
                    .ForMember(dto => dto.UsuariosRol, opt => opt.MapFrom(src => ObtenerRoles(src.Roles)));

                cfg.CreateMap<PersonaUsuarioModel, Entidades.Persona>()
                    .ForMember(dto => dto.Sexo, opt => opt.MapFrom(src => new Entidades.Sexo() { Id = src.IdSexo }))
                    .ForMember(dto => dto.TipoDocumento, opt => opt.MapFrom(src => new Entidades.Maestro() { Id = src.IdTipoDocumento }))
                    .ForMember(dto => dto.Ciudad, opt => opt.MapFrom(src => src.IdCiudad.HasValue ? new Entidades.Ciudad() { Id = (int)src.IdCiudad } : null));


                cfg.CreateMap<Entidades.Usuario, UsuarioUpdateModel>()
                    .ForMember(dto => dto.Roles, opt => opt.MapFrom(src => ObtenerRoles(src.UsuariosRol)));

                cfg.CreateMap<Entidades.Persona, PersonaUsuarioModel>()
                    .ForMember(dto => dto.IdSexo, opt => opt.MapFrom(src => src.Sexo.Id))
                    .ForMember(dto => dto.IdTipoDocumento, opt => opt.MapFrom(src => src.TipoDocumento.Id))
                    .ForMember(dto => dto.IdDepartamento, opt => opt.MapFrom(src => ObtenerValorDepartamento(src.Ciudad)))
                    .ForMember(dto => dto.IdCiudad, opt => opt.MapFrom(src => ObtenerValor(src.Ciudad)));
            });

            return config.CreateMapper();
        }

        private static List<Entidades.UsuarioRol> ObtenerRoles(List<int> roles)
        {
            return roles.Select(r => new Entidades.UsuarioRol { Rol = new Entidades.Maestro { Id = r } }).ToList();
        }

        private static List<int> ObtenerRoles(List<Entidades.UsuarioRol> roles)
        {
            return roles.Select(r => r.Rol.Id).ToList();
        }

        /// <summary>
        /// A non-null city decides the country even when its chain yields null; pais is used only
        /// when there is no city.
        /// </summary>
        public static int? ObtenerValorPais(Entidades.Maestro pais, Entidades.Ciudad ciudad) {
            if (ciudad != null)
                return ciudad?.Departamento?.Pais?.Id;


            return pais?.Id;
        }

        public static int? ObtenerValorDepartamento(Entidades.Ciudad ciudad)
        {            
            return ciudad?.Departamento?.Id;
        }

        public static int? ObtenerValor(Entidades.Maestro maestro)
        {
            return maestro?.Id;
        }
    }
}
