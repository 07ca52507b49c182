/*
 * Holds the display name, culture code and image resource path for one language offered in the
 * settings list.
 */
using GalaSoft.MvvmLight;

namespace At.Application.ViewModel
{
    public class Language
    {
        public Language(string name, string shortName, string imageUrl)
        {
            Name = name;
            ShortName = shortName;
            ImageUrl = imageUrl;
        }

        public string ImageUrl { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }


}
