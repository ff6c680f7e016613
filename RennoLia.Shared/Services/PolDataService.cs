/*
 * Fetches each feed under api/poldata with one GET per method, deserialized into the list type
 * from the matching namespace. Several of these types share class names such as
 * Opsporingsberichten or Afbeeldingen across namespaces, so each call names its namespace. Because
 * unknown JSON properties are ignored, the wrong type would still deserialize but would drop
 * fields. A failing status throws HttpRequestException, and a JSON null body yields null.
 */
using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    public class PolDataService
    {
        private readonly HttpClient http;

        public PolDataService(HttpClient http) => this.http = http;

        public async Task<List<Nieuws.Nieuwsberichten>> GetLocalNews()
        {
            // The local and national items have identical fields in separate types, so either
            // shape can change alone.
            return await http.GetFromJsonAsync<List<Nieuws.Nieuwsberichten>>("api/poldata/nieuws");
        }

        public async Task<List<NieuwsNationaal.Nieuwsberichten>> GetNationalNews()
        {
            return await http.GetFromJsonAsync<List<NieuwsNationaal.Nieuwsberichten>>("api/poldata/nieuwsnationaal");
        }

        public async Task<List<Gezocht.Opsporingsberichten>> GetOpsporingsBerichten()
        {
            return await http.GetFromJsonAsync<List<Gezocht.Opsporingsberichten>>("api/poldata/gezocht");
        }

        /// <summary>
        /// GezochtDossiers items add omschrijving and image alt text to the Gezocht shape.
        /// </summary>
        public async Task<List<GezochtDossiers.Opsporingsberichten>> GetGezochtDossiers()
        {
            return await http.GetFromJsonAsync<List<GezochtDossiers.Opsporingsberichten>>("api/poldata/gezochtdossiers");
        }

        /// <summary>
        /// Gezochtpersonen.Opsporingsberichten has no properties, so each element of this list
        /// arrives as an empty object.
        /// </summary>
        public async Task<List<Gezochtpersonen.Opsporingsberichten>> GetGezochtPersonen()
        {
            return await http.GetFromJsonAsync<List<Gezochtpersonen.Opsporingsberichten>>("api/poldata/gezochtpersonen");
        }

        /// <summary>
        /// Vermist.Vermisten is the only one of these types with meerAfbeeldingen;
        /// VermisteKinderen.Vermisten lacks it.
        /// </summary>
        public async Task<List<Vermist.Vermisten>> GetVermisten()
        {
            return await http.GetFromJsonAsync<List<Vermist.Vermisten>>("api/poldata/vermist");
        }

        public async Task<List<VermisteKinderen.Vermisten>> GetVermisteKinderen()
        {
            return await http.GetFromJsonAsync<List<VermisteKinderen.Vermisten>>("api/poldata/vermistekinderen");
        }

        public async Task<List<VermisteVolwassenen.Vermist>> GetVermisteVolwassenen()
        {
            // VermisteVolwassenen.Vermist declares no properties, so each element arrives as an
            // empty object.
            return await http.GetFromJsonAsync<List<VermisteVolwassenen.Vermist>>("api/poldata/vermistevolwassenen");
        }

        public async Task<List<VermistOngeidentificeerd.Ongeidentificeerden>> GetVermistOngeidentificeerden()
        {
            return await http.GetFromJsonAsync<List<VermistOngeidentificeerd.Ongeidentificeerden>>("api/poldata/vermistongeidentificeerd");
        }

        public async Task<List<VermistAmber.AmberAlerts>> GetAmberAlerts()
        {
            return await http.GetFromJsonAsync<List<VermistAmber.AmberAlerts>>("api/poldata/amberalerts");
        }

        public async Task<List<WijkAgentData.Wijkagentenn>> GetWijkAgenten()
        {
            return await http.GetFromJsonAsync<List<WijkAgentData.Wijkagentenn>>("api/poldata/wijkagenten");
        }

        public async Task<List<TwitterData.Tweet>> GetTweets(string accountName)
        {
            // The account name is escaped, so a leading @ is sent as %40.
            return await http.GetFromJsonAsync<List<TwitterData.Tweet>>("api/poldata/tweets?account=" + Uri.EscapeDataString(accountName));
        }
    }
}
