/*
 * JSON shape of the list GetOpsporingsBerichten reads from api/poldata/gezocht: title, intro,
 * publication date as text, link and image URLs.
 */
namespace RennoLia.Shared.Gezocht
{
    public class Opsporingsberichten
    {
        public string titel { get; set; }
        public string introductie { get; set; }
        public string publicatieDatum { get; set; }
        public string url { get; set; }
        public List<Afbeeldingen> afbeeldingen { get; set; }
    }

    public class Afbeeldingen
    {
        public string url { get; set; }
    }
}
