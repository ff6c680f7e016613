/*
 * Returned by GetWijkData and GetWijkDataForUser: name, description, a deelnemersCount, social
 * links, and lists of Wijkagentenn and WijkBoa entries.
 */
namespace RennoLia.Shared
{
    public class WijkData
    {
        public string wijkNaam { get; set; }
        public string wijkOmschrijving { get; set; }
        public int deelnemersCount { get; set; }
        public string facebookUrl { get; set; }
        public string twitterUrl { get; set; }
        public List<WijkAgentData.Wijkagentenn> wjkAgenten { get; set; }
        public List<WijkBoaData.WijkBoa> wjkBoas { get; set; }
    }
}
