// Stand-in for the API server's store of crime figures, which it takes from an outside source that
// can't be had: data/wijkcijfers.json holds, per wijk or buurt and crime type, the counts of the last
// twelve months (oldest first, the last one being the current month).
using RennoLia.Shared;

namespace RennoLia.Server
{
    public partial class Store
    {
        public List<CijferReeks> WijkCijfers { get; } = Load<List<CijferReeks>>("wijkcijfers.json");
    }

    public class CijferReeks
    {
        public int WijkId { get; set; }
        public string WijkBuurtCode { get; set; }
        public string WijkBuurtTitel { get; set; }
        public string CijferCode { get; set; }
        public string Titel { get; set; }
        public List<double> Aantallen { get; set; }

        /// <summary>One row per month, dated back from the current month.</summary>
        public IEnumerable<WijkCijfers> Rows(DateTime today) => Aantallen.Select((aantal, i) =>
        {
            var month = today.AddMonths(i - (Aantallen.Count - 1));
            return new WijkCijfers
            {
                WijkId = WijkId, WijkBuurtCode = WijkBuurtCode, WijkBuurtTitel = WijkBuurtTitel,
                CijferCode = CijferCode, Titel = Titel, Aantal = aantal, Jaar = month.Year, Maand = month.Month,
            };
        });
    }
}
