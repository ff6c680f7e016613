/*
 * Items from api/poldata/wijkagenten, also nested in WijkData.wjkAgenten: uid, naam, werkgebied, a
 * link, an image with alt text, a twitter account name, and Facebook and Instagram links.
 */
namespace RennoLia.Shared.WijkAgentData
{
    public class Wijkagentenn
    {
        public string uid { get; set; }
        public string naam { get; set; }
        public string werkgebied { get; set; }
        public string url { get; set; }
        public Afbeelding afbeelding { get; set; }
        public Twitter twitter { get; set; }
        public string facebookUrl { get; set; }
        public string instagramUrl { get; set; }
    }

    public class Afbeelding
    {
        public string url { get; set; }
        public string altText { get; set; }
    }

    public class Twitter
    {
        public string accountNaam { get; set; }
    }
}
