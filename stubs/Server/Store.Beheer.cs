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
    }
}
