/*
 * A wijk id and name, with wijkBuurten kept as one string.
 */
namespace RennoLia.Shared
{
    public class Wijken
    {
        public int wijkId { get; set; }
        public string wijkNaam { get; set; }
        public string wijkBuurten { get; set; }
    }
}
