// Stand-in for the API server's database: the site settings and the police-feed parameters that
// the beheer pages keep, and the time the stand-in loaded its feeds.
using RennoLia.Shared;

namespace RennoLia.Server
{
    public partial class Store
    {
        /// <summary>The sites (cities) the feeds are kept for.</summary>
        public List<AAParams> Sites { get; } = Load<List<AAParams>>("sites.json");

        /// <summary>The parameters of each feed, by dataclass and cityid.</summary>
        public List<PolDataParams> PolDataParams { get; } = Load<List<PolDataParams>>("poldataparams.json");

        /// <summary>When the store was made, which is when it loaded its feeds.</summary>
        public DateTime StartedAt { get; } = DateTime.Now;

        /// <summary>
        /// Each feed the store holds, by the dataclass the feed parameters name, with its number
        /// of records. Call inside lock (Lock).
        /// </summary>
        public List<(string dataclass, int count)> Feeds() =>
            new List<(string, int)>
            {
                ("nieuws/lokaal", Nieuws.Count),
                ("nieuws", NieuwsNationaal.Count),
                ("gezocht", Gezocht.Count),
                ("gezocht/gezochtepersonen", GezochtPersonen.Count),
                ("gezocht/dossiers", GezochtDossiers.Count),
                ("vermist", Vermisten.Count),
                ("vermist/vermistevolwassenen", VermisteVolwassenen.Count),
                ("vermist/ongeidentificeerd", Ongeidentificeerden.Count),
                ("vermist/vermistekinderen", VermisteKinderen.Count),
                ("vermist/amberalerts", AmberAlerts.Count),
                ("wijkagenten", Wijkagenten.Count),
            }
            .Concat(Tweets.Select(t => ("twitter/" + t.Key, t.Value.Count)))
            .ToList();
    }
}
