// Stand-in for the API server's database: the police feeds and tweets (outside data, loaded from
// data/*.json) and the public view of a wijk.
using RennoLia.Shared;
using Feeds = RennoLia.Shared;
using RennoLia.Shared.TwitterData;

namespace RennoLia.Server
{
    public partial class Store
    {
        public List<Feeds.Nieuws.Nieuwsberichten> Nieuws { get; } = Load<List<Feeds.Nieuws.Nieuwsberichten>>("nieuws.json");
        public List<Feeds.NieuwsNationaal.Nieuwsberichten> NieuwsNationaal { get; } = Load<List<Feeds.NieuwsNationaal.Nieuwsberichten>>("nieuwsnationaal.json");
        public List<Feeds.Gezocht.Opsporingsberichten> Gezocht { get; } = Load<List<Feeds.Gezocht.Opsporingsberichten>>("gezocht.json");
        public List<Feeds.GezochtDossiers.Opsporingsberichten> GezochtDossiers { get; } = Load<List<Feeds.GezochtDossiers.Opsporingsberichten>>("gezochtdossiers.json");
        public List<Feeds.Gezochtpersonen.Opsporingsberichten> GezochtPersonen { get; } = Load<List<Feeds.Gezochtpersonen.Opsporingsberichten>>("gezochtpersonen.json");
        public List<Feeds.Vermist.Vermisten> Vermisten { get; } = Load<List<Feeds.Vermist.Vermisten>>("vermist.json");
        public List<Feeds.VermisteKinderen.Vermisten> VermisteKinderen { get; } = Load<List<Feeds.VermisteKinderen.Vermisten>>("vermistekinderen.json");
        public List<Feeds.VermisteVolwassenen.Vermist> VermisteVolwassenen { get; } = Load<List<Feeds.VermisteVolwassenen.Vermist>>("vermistevolwassenen.json");
        public List<Feeds.VermistOngeidentificeerd.Ongeidentificeerden> Ongeidentificeerden { get; } = Load<List<Feeds.VermistOngeidentificeerd.Ongeidentificeerden>>("vermistongeidentificeerd.json");
        public List<Feeds.VermistAmber.AmberAlerts> AmberAlerts { get; } = Load<List<Feeds.VermistAmber.AmberAlerts>>("amberalerts.json");

        /// <summary>Tweets by account name.</summary>
        public Dictionary<string, List<Tweet>> Tweets { get; } = Load<Dictionary<string, List<Tweet>>>("tweets.json");

        /// <summary>The wijk with this name (ignoring case), or null.</summary>
        public WijkRecord WijkNamed(string wijkNaam) =>
            Wijken.FirstOrDefault(w => string.Equals(w.wijkNaam, wijkNaam, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The public view of a wijk: its texts and links, the number of users living in it, and the
        /// wijkagenten and BOAs whose werkgebied names it. Call inside lock (Lock).
        /// </summary>
        public WijkData WijkDataOf(WijkRecord wijk)
        {
            bool works(string werkgebied) => (werkgebied ?? "").Contains(wijk.wijkNaam, StringComparison.OrdinalIgnoreCase);
            return new WijkData
            {
                wijkNaam = wijk.wijkNaam,
                wijkOmschrijving = wijk.wijkOmschrijving,
                facebookUrl = wijk.facebookUrl,
                twitterUrl = wijk.twitterUrl,
                deelnemersCount = Users.Count(u => u.WijkId == wijk.wijkNaam),
                wjkAgenten = Wijkagenten.Where(a => works(a.werkgebied)).ToList(),
                wjkBoas = Boas.Where(b => works(b.werkgebied)).ToList(),
            };
        }
    }
}
