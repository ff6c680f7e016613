/*
 * Element types for GetVermisteKinderen, read from api/poldata/vermistekinderen. The fields match
 * Vermist.Vermisten except that there is no meerAfbeeldingen list. This namespace has its own
 * copies of Signalementen, Persoonskenmerken and Afbeeldingen, so a change to one feed's shape
 * leaves the others alone.
 */
namespace RennoLia.Shared.VermisteKinderen
{
    public class Vermisten
    {
        public string titel { get; set; }
        public string vermistSinds { get; set; }
        public string laatstGezienIn { get; set; }
        public string introductie { get; set; }
        public string omschrijving { get; set; }
        public List<Signalementen> signalementen { get; set; }
        public List<Afbeeldingen> afbeeldingen { get; set; }
        public string url { get; set; }
        public string publicatieDatum { get; set; }
        public string zaaknummer { get; set; }
    }

    public class Signalementen
    {
        public List<Persoonskenmerken> persoonskenmerken { get; set; }
    }

    public class Persoonskenmerken
    {
        public string label { get; set; }
        public string waarde { get; set; }
    }

    public class Afbeeldingen
    {
        public string url { get; set; }
        public string altText { get; set; }
    }
}
