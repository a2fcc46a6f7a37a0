/*
 * Integer levels of complexity, from not defined through less complex to complex.
 */
namespace GarlaLio.Constants
{
    static class Complexity
    {
        public const int NotDefined = 0;
        public const int LessComplex = 1;
        public const int Complex = 2;
    }
}
