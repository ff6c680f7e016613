/*
 * An article with a required Title, intro, main text, teaser image string, Pinned and Publish
 * flags and a publish time; ArticleService reads these from api/Article.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared.Articles
{
    public class Articles
    {
        public int Id { get; set; }
        [Required]
        public string Title { get; set; }
        public string Intro { get; set; }
        public string Maintext { get; set; }
        public string TeaserImage { get; set; }
        public bool Pinned { get; set; }
        public bool Publish { get; set; }
        public DateTime Published { get; set; }
    }
}
