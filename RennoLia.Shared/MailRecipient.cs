/*
 * Names one recipient by the single uid string it holds.
 */
namespace RennoLia.Shared
{
    public class MailRecipient
    {
        public string uid { get; set; }
    }
}
