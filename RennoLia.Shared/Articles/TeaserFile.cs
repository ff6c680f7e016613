/*
 * Carries a single file name, held in the filename property.
 */
namespace RennoLia.Shared.Articles
{
    public class TeaserFile
    {
        public string filename { get; set; }
    }
}
