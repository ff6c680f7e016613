/*
 * A uid with latitude and longitude; GeoService.GetAddressesForRadius returns a list of these.
 */
namespace RennoLia.Shared
{
    public class AddressDetails
    {
        public string uid { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
    }
}
