/*
 * Holds the shared database context that each derived repository queries and saves through.
 */
namespace Repositorio
{
    public class RepositorioBase
    {
        protected ApplicationDbContext context;

        public RepositorioBase(ApplicationDbContext context)
        {
            this.context = context;
        }
    }
}
