namespace RennoLia.Shared.ApplicationUser
{
    /// <summary>
    /// A registered member. WijkId holds the name of the member's wijk (as in wijkinfo/{name});
    /// GeoLat/GeoLon are the coordinates of the address as text.
    /// </summary>
    public class ApplicationUser
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NormalizedEmail { get; set; }
        public bool EmailConfirmed { get; set; }
        public string PhoneNumber { get; set; }
        public string StreetName { get; set; }
        public string HouseNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string WijkId { get; set; }
        public string AlertGroepId { get; set; }
        public string GeoLat { get; set; }
        public string GeoLon { get; set; }
        public string Bron { get; set; }
        public string ExtraInfo { get; set; }
        public bool JoinedWA { get; set; }
        public bool IsCoordinator { get; set; }
        public bool ReceiveMails { get; set; }
    }
}
