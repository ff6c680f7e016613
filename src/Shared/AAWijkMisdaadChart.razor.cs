/*
 * Builds chart data on crime figures for the signed-in user's district and for one of its
 * neighbourhoods. OnInitializedAsync loads all figure rows for the user into wijkCijfers once and
 * fetches the district record. SetWijkData then turns the district's "0.0.0" rows into the
 * district series and calls SetBuurtData, which builds the neighbourhood series and the top-six
 * breakdowns for the latest month. The two change handlers rerun these methods on the shared
 * fields. SetBuurtData depends on wijkCijfers and chartRange being set first.
 */
using RennoLia.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RennoLia.Shared.Services;
using Syncfusion.Blazor.Buttons;

namespace RennoLia.Client.Shared
{
    public partial class AAWijkMisdaadChart
    {
        [Inject]
        private AADataService AADataService { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        /// <summary>
        /// One chart point: Period is the category label built from month and year, Aantal is the
        /// value, and Text is only filled for neighbourhood points.
        /// </summary>
        public class ChartData
        {
            public string Period { get; set; }
            public string Naam { get; set; }
            public double Aantal { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Number of most recent months plotted; it starts at 6 and onChartRangeChange replaces it.
        /// </summary>
        private int chartRange;

        /// <summary>
        /// Holds every row returned for the user, both district rows with a "WK" code and
        /// neighbourhood rows with a "BU" code; later methods only filter this list.
        /// </summary>
        List<WijkCijfers> wijkCijfers { get; set; }
        Wijken wijkObject { get; set; }

        string currentWijk;
        string currentBuurt;
        /// <summary>
        /// Month and year whose figures feed the breakdown lists; SetBuurtData sets them.
        /// </summary>
        int currentMonth;
        int currentYear;

        List<ChartData> WijkDataCollection { get; set; }
        List<ChartData> BuurtDataCollection { get; set; }
        List<WijkCijfers> buurten;
        string[] sbuurten;

        List<WijkCijfers> afgMaandWijk;
        List<WijkCijfers> afgMaandBuurt;

        /// <summary>
        /// District and neighbourhood breakdowns, each at most six entries summed per title,
        /// largest first.
        /// </summary>
        List<WijkCijfers> topw;
        List<WijkCijfers> topb;

        protected override async Task OnInitializedAsync()
        {
            chartRange = 6;

            AuthenticationState authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();

            // For an unauthenticated user nothing is loaded, so the data fields stay null.
            if (authState.User.Identity.IsAuthenticated)
            {
                var username = authState.User.Identity.Name;

                // When a "sub" claim exists, its value replaces the identity name as the key
                // passed to GetWijkMisdaadCijfers.
                if (authState.User.HasClaim(x => x.Type == "sub"))
                {
                    var claim = authState.User.FindFirst("sub");
                    if (claim != null)
                    {
                        username = claim.Value;
                    }
                }

                wijkCijfers = await AADataService.GetWijkMisdaadCijfers(username).ConfigureAwait(false);

                // First() throws when the user has no district row, so the layout shows its error
                // notice.
                WijkCijfers selectedWijkBuurt = wijkCijfers.Where(w => w.WijkBuurtCode.StartsWith("WK")).First();
                wijkObject = await AADataService.GetWijk(selectedWijkBuurt.WijkId);

                // voeg alle buurten van huidige wijk toe
                buurten = wijkCijfers.DistinctBy(w => new { w.WijkBuurtTitel }).Where(w => w.WijkBuurtCode.StartsWith("BU")).ToList();
                
                SetWijkData();
            }          
        }

        double GetMaxValue()
        {
            // FirstOrDefault returns null on an empty collection, so the maximum is 0 when the
            // district has no "0.0.0" rows; it is bound as the y-axis maximum.
            return WijkDataCollection.OrderByDescending(o => o.Aantal).FirstOrDefault()?.Aantal ?? 0;
        }
        
        void SetWijkData()
        {
            // The second OrderBy becomes the main key, and LINQ ordering is stable, so months stay
            // ordered within each year and TakeLast keeps the newest chartRange points; with 14
            // monthly rows and a range of 6, only the last six remain.
            var chartData = wijkCijfers.Where(w => w.CijferCode == "0.0.0" && w.WijkBuurtCode.StartsWith("WK")).OrderBy(o => o.Maand).OrderBy(o => o.Jaar).TakeLast(chartRange).ToList();

            currentWijk = wijkObject.wijkNaam;
            // Selects the first neighbourhood again on every range change, discarding the user's
            // earlier choice; none when the district has no neighbourhood rows.
            currentBuurt = buurten.FirstOrDefault()?.WijkBuurtTitel;

            // A new list is built on each call, so the chart receives a fresh collection rather
            // than an edited one.
            WijkDataCollection = new List<ChartData>();
            foreach (var data in chartData)
            {
                ChartData chart = new ChartData();
                chart.Period = getAbbreviatedName(data.Maand) + " " + data.Jaar.ToString();
                chart.Aantal = data.Aantal;
                chart.Naam = data.WijkBuurtTitel;
                WijkDataCollection.Add(chart);
            }
            
            SetBuurtData(currentBuurt);
        }

        void SetBuurtData(string buurtNaam)
        {
            // A null or empty name leaves the neighbourhood series, the month and the breakdowns
            // as they were.
            if (!string.IsNullOrEmpty(buurtNaam))
            {
                var chartData = wijkCijfers.Where(w => w.CijferCode == "0.0.0" && w.WijkBuurtTitel == buurtNaam && w.WijkBuurtCode.StartsWith("BU")).OrderBy(o => o.Maand).OrderBy(o => o.Jaar).TakeLast(chartRange).ToList();

                // When the current year has no rows yet, the latest month of the previous year is
                // used, e.g. in January with data only up to December that gives 12 of last year.
                if(wijkCijfers.Where(w => w.Jaar == DateTime.Now.Year).Count() == 0)
                {
                    // The month is taken across all rows, not just this neighbourhood's; Max
                    // throws when the previous year has no rows either.
                    currentMonth = wijkCijfers.Where(w => w.Jaar == DateTime.Now.Year - 1).Max(w => w.Maand);
                    currentYear = getYear() - 1;
                }
                else
                {
                    currentMonth = wijkCijfers.Where(w => w.Jaar == DateTime.Now.Year).Max(w => w.Maand);
                    currentYear = getYear();
                }

                BuurtDataCollection = new List<ChartData>();
                foreach (var data in chartData)
                {
                    ChartData chart = new ChartData();
                    chart.Period = getAbbreviatedName(data.Maand) + " " + data.Jaar.ToString();
                    chart.Aantal = data.Aantal;
                    chart.Naam = data.WijkBuurtTitel;
                    chart.Text = data.WijkBuurtTitel;
                    BuurtDataCollection.Add(chart);
                }

                // Haal wijk misdaad huidige maand                                
                afgMaandWijk = wijkCijfers.Where(w => w.CijferCode != "0.0.0" && w.WijkBuurtCode.StartsWith("WK") && w.Maand == currentMonth && w.Jaar == currentYear && w.Aantal > 0).OrderByDescending(o => o.Aantal).ToList();
                // Neighbourhood rows are matched on WijkBuurtTitel only; as for the district, only
                // breakdown codes with a positive count in currentMonth of currentYear are kept.
                afgMaandBuurt = wijkCijfers.Where(w => w.CijferCode != "0.0.0" && w.WijkBuurtTitel == buurtNaam && w.Maand == currentMonth && w.Jaar == currentYear && w.Aantal > 0).OrderByDescending(o => o.Aantal).ToList();

                // Rows sharing a Titel collapse into one entry whose count is their sum, so counts
                // 3 and 2 give 5; the first row's CijferCode is removed from the title text, and
                // only the six largest entries are kept.
                topw = afgMaandWijk.GroupBy(l => l.Titel).Select(cl => new WijkCijfers
                {
                    Titel = cl.First().Titel.Replace(cl.First().CijferCode, string.Empty),
                    CijferCode = cl.First().CijferCode,
                    Aantal = cl.Sum(z => z.Aantal),
                })
                .OrderByDescending(z => z.Aantal).Take(6).ToList();

                topb = afgMaandBuurt.GroupBy(l => l.Titel).Select(cl => new WijkCijfers
                {
                    Titel =cl.First().Titel.Replace(cl.First().CijferCode, string.Empty),
                    CijferCode = cl.First().CijferCode,
                    Aantal = cl.Sum(z => z.Aantal),                    
                })
                .OrderByDescending(z => z.Aantal).Take(6).ToList();
                    
            }
        }

        /// <summary>
        /// Neighbourhood selection rebuilds only the neighbourhood series and breakdowns, then
        /// StateHasChanged re-renders the component with the new lists.
        /// </summary>
        void onValueChange(ChangeArgs<string> args)
        {
            currentBuurt = args.Value;
            SetBuurtData(currentBuurt);
            StateHasChanged();
        }

        /// <summary>
        /// A range change rebuilds the district series, and through SetWijkData the neighbourhood
        /// data as well.
        /// </summary>
        void onChartRangeChange(ChangeArgs<int> args)
        {
            chartRange = args.Value;
            SetWijkData();
            StateHasChanged();
        }

        /// <summary>
        /// Uses the current culture, so period labels follow the user's locale; months outside 1 to
        /// 13 make the call throw.
        /// </summary>
        private static string getAbbreviatedName(int month) =>
        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month);

        private static string getMonthName(int month) =>
        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);

        /// <summary>
        /// Local current year, the same value the year checks in SetBuurtData read directly from
        /// DateTime.Now.
        /// </summary>
        private static int getYear() => DateTime.Now.Year;

    }
}
