/*
 * Four integer totals, filled from JSON by AADataService.GetAAData from api/AAData/counts.
 */
namespace RennoLia.Shared
{
    public class AAData
    {
        public int deelnemersCount { get; set; }
        public int wagroepenCount { get; set; }
        public int fbgroepenCount { get; set; }
        public int wijkenCount { get; set; }
    }
}
