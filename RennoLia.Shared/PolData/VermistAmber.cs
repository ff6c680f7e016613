/*
 * Entries from api/poldata/amberalerts; each wraps one Message with a title, two descriptions and
 * a Media holding two image URIs.
 */
namespace RennoLia.Shared.VermistAmber
{
    public class AmberAlerts
    {
        public Message Message { get; set; }
    }

    public class Message
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string DescriptionExt { get; set; }
        public Media Media { get; set; }
    }

    public class Media
    {
        public Uri Image { get; set; }
        public Uri SmallImage { get; set; }
    }
}
