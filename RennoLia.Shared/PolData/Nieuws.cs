/*
 * Items read by GetLocalNews from api/poldata/nieuws: title, intro, gebied, publication date as
 * text, link and one image.
 */
namespace RennoLia.Shared.Nieuws
{
    public class Nieuwsberichten
    {
        public string titel { get; set; }
        public string introductie { get; set; }
        public string gebied { get; set; }
        public string publicatieDatum { get; set; }
        public string url { get; set; }
        public Afbeelding afbeelding { get; set; }
    }

    public class Afbeelding
    {
        public string url { get; set; }
    }
}
