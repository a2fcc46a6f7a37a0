namespace GarlaLio
{
    /// <summary>Modules and apps a client can be given (the general-questions page asks for the check app).</summary>
    public enum WpAppClientAccess
    {
        WpCHECK
    }

    sealed partial class WpSingleton
    {
        // Module and app checks of the general-questions page. Which modules and apps are unlocked or
        // assigned comes from the licence, and no licence data is part of this build: every check
        // refuses, so the page keeps its locked path.

        /// <summary>The page belongs to the assistant module; refuses.</summary>
        public bool IsAssistentDocument(object page)
        {
            return false;
        }

        /// <summary>The quality-assurance app is assigned to the current client; refuses.</summary>
        public bool IsDSQualityAssuranceAppAssignedToClient()
        {
            return false;
        }

        /// <summary>The on-call module is unlocked; refuses.</summary>
        public bool IsRufbereitschaftUnlocked()
        {
            return false;
        }

        /// <summary>The given app is assigned to the current client; refuses.</summary>
        public bool IsWpAppAssignedToClient(WpAppClientAccess app)
        {
            return false;
        }

        /// <summary>The yes/no answer of the module's document; no answer without the module.</summary>
        public bool? IsJaNeinDocument(object page, string message, string documentType)
        {
            return null;
        }

        /// <summary>The check module is unlocked; refuses.</summary>
        public bool IsWpCheckUnlocked()
        {
            return false;
        }
    }
}
