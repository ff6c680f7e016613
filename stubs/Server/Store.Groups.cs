// Stand-in for the API server's database: address mappings (streets to wijk and alert group), the
// notes kept on users, and the address lookup that places a user's street on the map (the street
// coordinates come from data/straten.json, as the outside address service can't be had).
using System.Globalization;
using RennoLia.Shared;

namespace RennoLia.Server
{
    public partial class Store
    {
        public List<AddressMappings> AddressMappings { get; } = Load<List<AddressMappings>>("addressmappings.json");
        public List<Straat> Straten { get; } = Load<List<Straat>>("straten.json");

        /// <summary>The notes on each user, keyed by the user's Id.</summary>
        public Dictionary<string, List<string>> Notes { get; } = new();

        public static readonly string[] KnownRoles = { "Admin", "Gemeente", "Coordinator", "User" };

        /// <summary>
        /// Gives each user without coordinates those of their street (a little apart per house
        /// number) and each user without an alert group the group whose mapping names their street.
        /// </summary>
        public void Locate()
        {
            lock (Lock)
            {
                foreach (var user in Users)
                {
                    var street = user.StreetName?.Trim() ?? "";
                    var straat = Straten.FirstOrDefault(s => string.Equals(s.straat, street, StringComparison.OrdinalIgnoreCase));
                    if (string.IsNullOrEmpty(user.GeoLat) && straat != null)
                    {
                        int.TryParse(new string((user.HouseNumber ?? "").TakeWhile(char.IsDigit).ToArray()), out var number);
                        user.GeoLat = (straat.lat + number * 0.00003).ToString(CultureInfo.InvariantCulture);
                        user.GeoLon = straat.lon.ToString(CultureInfo.InvariantCulture);
                    }
                    if (string.IsNullOrEmpty(user.AlertGroepId) && street != "")
                    {
                        var mapping = AddressMappings.FirstOrDefault(m => (m.StraatNaam ?? "")
                            .Split(new[] { '\n', ',', ';' }, StringSplitOptions.TrimEntries)
                            .Contains(street, StringComparer.OrdinalIgnoreCase));
                        if (mapping != null)
                            user.AlertGroepId = AlertGroepen.FirstOrDefault(g => g.GroepId == mapping.AlertGroepId)?.GroepNaam;
                    }
                }
            }
        }
    }

    /// <summary>A street of Assen with the coordinates of its middle.</summary>
    public class Straat
    {
        public string straat { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
    }
}
