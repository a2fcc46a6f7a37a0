namespace GarlaLio.Models.Migrations
{
    /// <summary>
    /// Texts of the default structure the migrations create. The build holds no translation table, so a
    /// key stands for its own text (the keys are mostly the German display names).
    /// </summary>
    internal static class LocalizationManager
    {
        public static string GetString(string key)
        {
            return key;
        }
    }
}
