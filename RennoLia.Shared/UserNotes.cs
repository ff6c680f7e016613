/*
 * Wraps one note string, held in the single note property.
 */
namespace RennoLia.Shared
{
    public class UserNotes
    {
        public string note { get; set; }
    }
}
