// Stand-in for the API server's database: the newsletters and the recipients of the next mailing.
using RennoLia.Shared;

namespace RennoLia.Server
{
    public partial class Store
    {
        public List<Nieuwsbrief> Nieuwsbrieven { get; } = Load<List<Nieuwsbrief>>("nieuwsbrieven.json");

        /// <summary>The recipients set by setmailingtarget for the next SendMailing.</summary>
        public List<MailRecipient> MailingTarget { get; set; } = new();
    }
}
