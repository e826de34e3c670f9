namespace Api.Models
{
    /// <summary>
    /// Error body with a single message, sent with 400 on duplicate user names.
    /// </summary>
    public class ModelError
    {
        public string Mensaje { get; set; }
    }
}
