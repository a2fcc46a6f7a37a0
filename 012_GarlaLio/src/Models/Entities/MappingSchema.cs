/*
 * Holds integer constants for mapping schema kinds, from NotDefined at zero through KonzernModul
 * at ten; being const, their values are compiled into the code that uses them, so changing one
 * needs that code rebuilt.
 */
namespace GarlaLio.Models.Entities
{
    public static class MappingSchema
    {

        public const int NotDefined = 0;
        public const int BilanzAktiv = 1;
        public const int BilanzPassiv = 2;
        public const int GuV = 3;
        public const int Debitor = 4;
        public const int Kreditor = 5;
        public const int NotAssigned = 6;
        public const int DavonVermerke = 7;
        public const int Vermoegenslage = 8;
        public const int Ertragslage = 9;
        public const int KonzernModul = 10;


    }
}
