/*
 * Builds an AutoMapper mapper for questionnaire records, in both directions. Request models become
 * EscalaPersona entities whose person, state and answers are stubs that carry only identifiers.
 * EscalaPersona entities are flattened into listing rows by reading display names from the loaded
 * person and state. Each call builds a new configuration, so every caller gets its own mapper.
 */
using Api.Models;
using AutoMapper;
using Entidades;

namespace Api.Helpers
{
    public class MapperEscalaHelper
    {
        public static IMapper ObtenerMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                // The update model's IdPersona, IdEstado and answer dictionary become objects
                // holding only ids, and the remaining properties map by name.
                cfg.CreateMap<EscalaPersonaUpdateModel, EscalaPersona>()
                    .ForMember(dto => dto.Persona, opt => opt.MapFrom(src => new Persona { IdPersona = src.IdPersona }))
                    .ForMember(dto => dto.Estado, opt => opt.MapFrom(src => new Maestro { Id = src.IdEstado }))
                    .ForMember(dto => dto.RespuestasPregunta, opt => opt.MapFrom(src => ObtenerRespuestas(src.Respuestas)));

                cfg.CreateMap<TerminarEscalaPersonaModel, EscalaPersona>();

                // The listing row reads the names of Estado, Persona, TipoDocumento and Sexo, so
                // those related objects must already be loaded on the entity.
                cfg.CreateMap<EscalaPersona, EscalaListadoModel>()
                    .ForMember(dto => dto.Estado, opt => opt.MapFrom(src => src.Estado.Nombre))
                    .ForMember(dto => dto.TipoDocumento, opt => opt.MapFrom(src => src.Persona.TipoDocumento.Nombre))
                    .ForMember(dto => dto.NumeroDocumento, opt => opt.MapFrom(src => src.Persona.NumeroDocumento))
                    .ForMember(dto => dto.PrimerNombre, opt => opt.MapFrom(src => src.Persona.PrimerNombre))
                    .ForMember(dto => dto.SegundoNombre, opt => opt.MapFrom(src => src.Persona.SegundoNombre))
                    .ForMember(dto => dto.PrimerApellido, opt => opt.MapFrom(src => src.Persona.PrimerApellido))
                    .ForMember(dto => dto.SegundoApellido, opt => opt.MapFrom(src => src.Persona.SegundoApellido))
                    .ForMember(dto => dto.Sexo, opt => opt.MapFrom(src => src.Persona.Sexo.Nombre));
            });

            return config.CreateMapper();
        }

        /// <summary>
        /// Each dictionary entry becomes one RespuestaPregunta, with the key as the question id and
        /// the value as the answer id, so {1:3, 2:4} yields two entries.
        /// </summary>
        private static List<RespuestaPregunta> ObtenerRespuestas(Dictionary<int, int> respuestas)
        {
            return respuestas.Select(r => new RespuestaPregunta { Pregunta = new Maestro { Id = r.Key }, Respuesta = new Respuesta { Id = r.Value } }).ToList();
        }
    }
}
