/*
 * Maps the questionnaire database to Entity Framework Core over PostgreSQL through Npgsql. The
 * connection string comes from injected configuration when the context configures itself.
 * OnModelCreating declares the one-to-many links between the entity classes and names the foreign
 * key property for each. The repositories in this project receive one instance and run all their
 * queries and saves through it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Modelo;

namespace Repositorio
{
    public class ApplicationDbContext : DbContext
    {
        /// <summary>
        /// Kept so OnConfiguring, which runs after construction, can look up the connection string.
        /// </summary>
        protected readonly IConfiguration configuration;

        public ApplicationDbContext(IConfiguration configuration)
        {
            this.configuration = configuration;
            // Npgsql's legacy timestamp switch keeps DateTime mapped to timestamp without time
            // zone and relaxes the UTC checks on written values. AppContext switches apply to the
            // whole process, and this one is set before this context opens its first connection.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Runs when the context is first used, not in the constructor, so configuration must
            // hold the named string by then.
            optionsBuilder.UseNpgsql(configuration.GetConnectionString("eMoodCheckConnection"));
        }

        /// <summary>
        /// Virtual so a derived context or a mocking library can replace the sets.
        /// </summary>
        public virtual DbSet<Ciudad> Ciudades { get; set; }
        public virtual DbSet<CuestionarioPanas> CuestionariosPanas { get; set; }
        public virtual DbSet<Departamento> Departamentos { get; set; }
        public virtual DbSet<Persona> Personas { get; set; }
        public virtual DbSet<RespuestaPreguntaCuestionarioPanas> RespuestasPreguntaCuestionarioPanas { get; set; }
        public virtual DbSet<Rol> Roles { get; set; }
        public virtual DbSet<Sexo> Sexos { get; set; }
        public virtual DbSet<TipoDocumento> TiposDocumento { get; set; }
        public virtual DbSet<UsuarioRol> UsuariosRol { get; set; }
        public virtual DbSet<Usuario> Usuarios { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // CuestionarioPanas refers to Usuario twice, once for creation and once for last
            // update. Entity Framework cannot pair two navigations to the same type on its own, so
            // each one gets its own collection on Usuario and its own key column.
            modelBuilder.Entity<CuestionarioPanas>().HasOne(e => e.Persona).WithMany(e => e.CuestionariosPanas).HasForeignKey(e => e.idpersona);
            modelBuilder.Entity<CuestionarioPanas>().HasOne(e => e.EstadoAtencion).WithMany(e => e.CuestionariosPanas).HasForeignKey(e => e.idestado);
            modelBuilder.Entity<CuestionarioPanas>().HasOne(e => e.UsuarioCreacion).WithMany(e => e.UsuariosCuestionarioPanasCreacion).HasForeignKey(e => e.idusuariocreacion);
            modelBuilder.Entity<CuestionarioPanas>().HasOne(e => e.UsuarioActualizacion).WithMany(e => e.UsuariosCuestionarioPanasActualizacion).HasForeignKey(e => e.idusuarioactualizacion);

            modelBuilder.Entity<Ciudad>().HasOne(e => e.Departamento).WithMany(e => e.Ciudades).HasForeignKey(e => e.iddepartamento);

            modelBuilder.Entity<Persona>().HasOne(e => e.Ciudad).WithMany(e => e.PersonasCiudad).HasForeignKey(e => e.idciudad);
            modelBuilder.Entity<Persona>().HasOne(e => e.Sexo).WithMany(e => e.Personas).HasForeignKey(e => e.idsexo);
            modelBuilder.Entity<Persona>().HasOne(e => e.TipoDocumento).WithMany(e => e.Personas).HasForeignKey(e => e.idtipodocumento);

            // Each answer row links one questionnaire, one question and the chosen answer option.
            // When saving, the repository treats the questionnaire and question pair as the row's
            // identity.
            modelBuilder.Entity<RespuestaPreguntaCuestionarioPanas>().HasOne(e => e.Respuesta).WithMany(e => e.RespuestasPreguntaCuestionarioPanas).HasForeignKey(e => e.idrespuesta);
            modelBuilder.Entity<RespuestaPreguntaCuestionarioPanas>().HasOne(e => e.Pregunta).WithMany(e => e.RespuestasPreguntaCuestionarioPanas).HasForeignKey(e => e.idpregunta);
            modelBuilder.Entity<RespuestaPreguntaCuestionarioPanas>().HasOne(e => e.CuestionarioPanas).WithMany(e => e.RespuestasPreguntasCuestionarioPanas).HasForeignKey(e => e.idcuestionario);

            modelBuilder.Entity<Usuario>().HasOne(e => e.Persona).WithMany(e => e.Usuarios).HasForeignKey(e => e.idpersona);

            // UsuarioRol is the join between users and roles, so a user can hold many roles
            // through it.
            modelBuilder.Entity<UsuarioRol>().HasOne(e => e.Usuario).WithMany(e => e.UsuariosRol).HasForeignKey(e => e.idusuario);
            modelBuilder.Entity<UsuarioRol>().HasOne(e => e.Rol).WithMany(e => e.UsuariosRol).HasForeignKey(e => e.idrol);
        }
    }
}
