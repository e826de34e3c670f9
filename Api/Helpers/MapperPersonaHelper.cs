using AutoMapper;
using Api.Models;
namespace Api.Helpers;

/// <summary>
/// Null-safe getters for the Persona mapping, so a Persona without Ciudad or Departamento maps to
/// null ids and names instead of throwing.
/// </summary>
public class MapperPersonaHelper{

		/// <summary>
		/// Obtiene el valor<int> de una instancia del tipo Departamento y en caso de que la instancia sea Null retorna Null
		/// </summary>
		public static int? ObtenerValorDepartamento(Entidades.Ciudad ciudad) {
			// Utilizamos el operador condicional nulo (?.) para acceder a las propiedades de forma segura
			return ciudad?.Departamento?.Id;
		}

		/// <summary>
		/// Obtiene el nombre<string> de una instancia del tipo Departamento y en caso de que la instancia sea Null retorna Null
		/// </summary>
		public static string ObtenerNombreDepartamento(Entidades.Ciudad ciudad) {
			// Utilizamos el operador condicional nulo (?.) para acceder a las propiedades de forma segura
			return ciudad?.Departamento?.Nombre;
		}

		/// <summary>
		/// Obtiene el valor<int> de una instancia del tipo Maestro y en caso de que la instancia sea Null retorna Null
		/// </summary>
		public static int? ObtenerValor(Entidades.Maestro maestro) {
			// Utilizamos el operador condicional nulo (?.) para acceder a las propiedades de forma segura
			return maestro?.Id;
		}

		/// <summary>
		/// Obtiene el nombre<string> de una instancia del tipo Maestro y en caso de que la instancia sea Null retorna Null
		/// </summary>
		public static string ObtenerNombre(Entidades.Maestro maestro) {
			// Utilizamos el operador condicional nulo (?.) para acceder a las propiedades de forma segura
			return maestro?.Nombre;
		}

		/// <summary>
		/// Builds a new configuration on every call, so each caller pays the setup cost and gets
		/// its own mapper. Ciudad goes to the Maestro overloads, so Ciudad has to be a Maestro. On
		/// update, Sexo and TipoDocumento always become new objects holding only the Id. IdCiudad =
		/// 5 gives Ciudad { Id = 5 }, and no value gives a null Ciudad.
		/// </summary>
		public static IMapper ObtenerMapper()
		{
				// instanciando el mapper utilizando expresiones lambda para configurar las asignaciones
				var mapperConfig = new MapperConfiguration(cfg =>
				{
					// Mapeo desde la entidad Persona a PersonaModel
					cfg.CreateMap<Entidades.Persona, PersonaModel>()
						.ForMember(dto => dto.IdSexo, opt => opt.MapFrom(src => src.Sexo.Id))
						.ForMember(dto => dto.Sexo, opt => opt.MapFrom(src => src.Sexo.Nombre))
						.ForMember(dto => dto.IdTipoDocumento, opt => opt.MapFrom(src => src.TipoDocumento.Id))
						.ForMember(dto => dto.TipoDocumento, opt => opt.MapFrom(src => src.TipoDocumento.Nombre))
						.ForMember(dto => dto.Departamento, opt => opt.MapFrom(src => ObtenerNombreDepartamento(src.Ciudad)))
						.ForMember(dto => dto.IdDepartamento, opt => opt.MapFrom(src => ObtenerValorDepartamento(src.Ciudad)))
						.ForMember(dto => dto.Ciudad, opt => opt.MapFrom(src => ObtenerNombre(src.Ciudad)))
						.ForMember(dto => dto.IdCiudad, opt => opt.MapFrom(src => ObtenerValor(src.Ciudad)));
					// Mapeo desde PersonaUpdateModel a la entidad Persona
					cfg.CreateMap<Api.Models.PersonaUpdateModel, Entidades.Persona>()
                    .ForMember(dto => dto.Sexo, opt => opt.MapFrom(src => new Entidades.Sexo { Id = src.IdSexo }))
                    .ForMember(dto => dto.TipoDocumento, opt => opt.MapFrom(src => new Entidades.Maestro { Id = src.IdTipoDocumento }))
                    .ForMember(dto => dto.Ciudad, opt => opt.MapFrom(src =>
                        src.IdCiudad.HasValue ? new Entidades.Ciudad { Id = src.IdCiudad.Value } : null));
				});

				// The mapper knows only the two maps declared above, so mapping any other pair of
				// types fails at run time.
				return mapperConfig.CreateMapper();
		}

}
