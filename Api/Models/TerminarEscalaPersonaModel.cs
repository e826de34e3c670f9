/*
 * The request body for finishing a questionnaire, carrying only its id.
 */
namespace Api.Models
{
    public class TerminarEscalaPersonaModel
    {
        public long Id { get; set; }
    }
}
