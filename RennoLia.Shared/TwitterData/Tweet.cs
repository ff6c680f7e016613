/*
 * Tweet fields with id, text, creation time, reply target, attached media and hashtags, returned
 * as a list by GetTweets from api/poldata/tweets. Media.Type is an integer, and each medium also
 * carries a URL.
 */
namespace RennoLia.Shared.TwitterData
{
    public class Tweet
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public DateTime CreatedAt { get; set; }
        public string InReplyToUserId { get; set; }
        public Attachments Attachments { get; set; }
        public Entities Entities { get; set; }
    }

    public class Attachments
    {
        public List<Media> Media { get; set; }
    }

    public class Media
    {
        public int Type { get; set; }
        public string Url { get; set; }
    }

    public class Entities
    {
        public List<Hashtag> Hashtags { get; set; }
    }

    public class Hashtag
    {
        public string Tag { get; set; }
    }
}
