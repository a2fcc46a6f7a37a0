// Module switches read by TbGepruefteTeilbereicheMainPage; no other code of the program defines them.
namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// The licensed modules the group-audit main page asks for. No licence of this build grants
    /// them, so they stay off; no setting switches them on.
    /// </summary>
    internal static class AppModules
    {
        /// <summary>Revision module.</summary>
        public static bool ModRevision => false;

        /// <summary>The licensed company.</summary>
        public static AppCompany Company { get; } = new AppCompany();

        internal sealed class AppCompany
        {
            /// <summary>The company is an audit firm (Wirtschaftsprüfungsgesellschaft).</summary>
            public bool IsWpg => false;
        }
    }
}
