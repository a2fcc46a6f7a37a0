namespace GarlaLio.Windows
{
    /// <summary>
    /// The texts RemoveMandantWindow and RemoveJahresabschlussWindow show (their StringResources).
    /// </summary>
    internal static class RemoveWindowResources
    {
        // The remove_ texts exist nowhere in the code; none is invented here, each read throws.
        private static System.NotSupportedException NotInThisBuild(string name) =>
            new System.NotSupportedException("The text " + name + " is not part of this build");

        internal static string noMandantSelected => Translate.CheckoutCheckinWindowResources.MissingMandantText;
        internal static string main_selectJap => Translate.CheckoutCheckinWindowResources.MissingJahresabschlussText;
        internal static string caption_error => Translate.CheckoutCheckinWindowResources.MissingMandantCaption;
        internal static string remove_Error => throw NotInThisBuild(nameof(remove_Error));
        internal static string remove_Confirm => throw NotInThisBuild(nameof(remove_Confirm));
        internal static string remove_IsActive => throw NotInThisBuild(nameof(remove_IsActive));
        internal static string remove_IsArchived => throw NotInThisBuild(nameof(remove_IsArchived));
        internal static string remove_IsCreating => throw NotInThisBuild(nameof(remove_IsCreating));
    }
}
