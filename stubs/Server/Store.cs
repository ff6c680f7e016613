// Stand-in for the API server's database: the records the client reads and writes, kept in memory.
// Starting data that comes from outside servers (police feeds, crime figures) or from the site's
// own database (wijken, articles, BOAs, alert groups) is loaded from the JSON files in data/.
using System.Text.Json;
using RennoLia.Shared;
using RennoLia.Shared.Articles;
using RennoLia.Shared.WijkAgentData;
using RennoLia.Shared.WijkBoaData;

namespace RennoLia.Server
{
    public partial class Store
    {
        public readonly object Lock = new();

        public List<string> SysMessages { get; } = new();

        public List<WijkRecord> Wijken { get; } = Load<List<WijkRecord>>("wijken.json");
        public List<Wijkagentenn> Wijkagenten { get; } = Load<List<Wijkagentenn>>("wijkagenten.json");
        public List<WijkBoa> Boas { get; } = Load<List<WijkBoa>>("boas.json");
        public List<Articles> Articles { get; } = Load<List<Articles>>("articles.json");
        public List<AlertGroepen> AlertGroepen { get; } = Load<List<AlertGroepen>>("alertgroepen.json");

        /// <summary>The next free number key of a list: one past the highest, 1 for an empty list.</summary>
        public static int NextId<T>(IEnumerable<T> records, Func<T, int> key) => records.Select(key).DefaultIfEmpty(0).Max() + 1;

        /// <summary>Puts the record in place of the stored one that matches; false when none does.</summary>
        public bool Replace<T>(List<T> records, Predicate<T> same, T record)
        {
            lock (Lock)
            {
                var i = records.FindIndex(same);
                if (i >= 0) records[i] = record;
                return i >= 0;
            }
        }

        /// <summary>
        /// Reads data/{file} beside the server's assembly; a missing file gives an empty list.
        /// </summary>
        public static T Load<T>(string file) where T : new()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "data", file);
            return File.Exists(path)
                ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), JsonSerializerOptions.Web)
                : new T();
        }
    }

    /// <summary>
    /// A wijk as the site's database keeps it: the public fields of Wijken and WijkData together.
    /// </summary>
    public class WijkRecord : Wijken
    {
        public string wijkOmschrijving { get; set; }
        public string facebookUrl { get; set; }
        public string twitterUrl { get; set; }
    }
}
