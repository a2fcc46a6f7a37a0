
/*
 * Maps a Category value to the localized heading text from Strings that
 * Subsidiary.CategoryToHeader shows.
 */
namespace GarlaLio.Konzern.Models
{
    public static class CategoryExtension
    {
        public static string ToHeader(this Category category)
        {
            switch (category)
            {
                case Category.Banken:
                    return Strings.Banks;
                case Category.Immos:
                    return Strings.Properties;
                case Category.Beteiligungen:
                    return Strings.Participations;
                case Category.Ausgebucht:
                    return Strings.Submerged;
                case Category.Beendigt:
                    return Strings.Terminated;
                default:
                    // Any Category value without its own case above falls back to its enum member
                    // name, so it appears untranslated.
                    return category.ToString();
            }
        }
    }
}
