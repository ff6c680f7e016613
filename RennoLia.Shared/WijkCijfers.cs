/*
 * One figure per row from api/wijkcijfers: area code and title, figure code and title, a double
 * Aantal, and Jaar and Maand.
 */
namespace RennoLia.Shared
{
    public class WijkCijfers
    {
        public int WijkId { get; set; }
        public string WijkBuurtCode { get; set; }
        public string WijkBuurtTitel { get; set; }
        public string CijferCode { get; set; }
        public string Titel { get; set; }
        public double Aantal { get; set; }
        public int Jaar { get; set; }
        public int Maand { get; set; }
    }
}
