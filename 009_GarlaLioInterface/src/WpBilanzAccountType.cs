namespace GarlaLio.Interface
{
    /// <summary>
    /// Enthält die möglichen Ausführungsformen für einen Bilanz-Buchungs-Typ
    /// </summary>
    public enum WpBilanzAccountType
    {
        /// <summary>
        /// Entspricht unterem Bilanz-Vorzeichen (-)
        /// </summary>
        Original = 0,

        /// <summary>
        /// Entspricht negiertem Bilanz-Vorzeichen (-)
        /// </summary>
        Negated = 1,

        /// <summary>
        /// Entspricht positivem Bilanz-Vorzeichen (+)
        /// </summary>
        Absolute = 2

    }
}
