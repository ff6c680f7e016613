/*
 * Entries in WijkData.wjkBoas: uid, naam, email, werkgebied and links. Unlike Wijkagentenn,
 * afbeelding is a plain string and twitter is given as a URL.
 */
namespace RennoLia.Shared.WijkBoaData
{
    public class WijkBoa
    {
        public string uid { get; set; }
        public string naam { get; set; }
        public string email { get; set; }
        public string werkgebied { get; set; }
        public string url { get; set; }
        public string afbeelding { get; set; }
        public string twitterUrl { get; set; }
        public string facebookUrl { get; set; }
        public string instagramUrl { get; set; }
    }
}
