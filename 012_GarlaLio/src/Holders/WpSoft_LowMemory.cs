#pragma warning disable CS1591

namespace Holders
{
    using System.Data.SqlTypes;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The class body is complete here and has no static constructor, so Instance is never assigned
    /// and keeps its default null; reading it gives null.
    /// </summary>
    internal sealed class InstanceHolder00110
    {
        /// <summary>
        /// Because the class is sealed, no type can derive from it, so protected internal grants no
        /// more access than internal: only code in this assembly can reach the field.
        /// </summary>
        protected internal static readonly InstanceHolder00110 Instance;
    }

    internal sealed class InstanceHolder00210
    {
        protected internal static readonly InstanceHolder00210 Instance;
    }

    internal sealed class InstanceHolder00310
    {
        internal static readonly InstanceHolder00310 SharedInstance;
    }

    /// <summary>
    /// Instance and SharedInstance are two independent static slots, and assigning one would not
    /// set the other; here neither is assigned, so both read as null.
    /// </summary>
    internal sealed class InstanceHolder00410
    {
        protected internal static readonly InstanceHolder00410 Instance;

        /// <summary>
        /// Internal access matches the reach of Instance above, since the sealed class allows no
        /// derived types.
        /// </summary>
        internal static readonly InstanceHolder00410 SharedInstance;
    }

    internal sealed class InstanceHolder00510
    {
        protected internal static readonly InstanceHolder00510 Instance;
    }

    internal sealed partial class InstanceHolder00610
    {
        /// <summary>
        /// Being static readonly, Instance can be assigned only by a field initializer or a static
        /// constructor of InstanceHolder00610; after type initialization the reference cannot
        /// change.
        /// </summary>
        protected internal static readonly InstanceHolder00610 Instance;
    }

    internal sealed class InstanceHolder00710
    {
        internal static readonly InstanceHolder00710 SharedInstance;
    }

    internal sealed class InstanceHolder0089
    {
        /// <summary>
        /// Same shape as the holders before it: one protected internal self-typed field with no
        /// initializer, so it stays null.
        /// </summary>
        protected internal static readonly InstanceHolder0089 Instance;
    }

    internal sealed class InstanceHolder00910
    {
        protected internal static readonly InstanceHolder00910 Instance;
    }

    internal sealed class InstanceHolder01010
    {
        internal static readonly InstanceHolder01010 SharedInstance;
    }

    internal sealed class InstanceHolder01110
    {
        internal static readonly InstanceHolder01110 SharedInstance;
    }

    internal sealed class InstanceHolder01210
    {
        internal static readonly InstanceHolder01210 SharedInstance;
    }

    internal sealed class InstanceHolder01310
    {
        internal static readonly InstanceHolder01310 SharedInstance;
    }

    internal sealed class InstanceHolder01410
    {
        internal static readonly InstanceHolder01410 SharedInstance;
    }

    internal sealed class InstanceHolder01510
    {
        protected internal static readonly InstanceHolder01510 Instance;
    }

    /// <summary>
    /// Holds both names, like InstanceHolder00410; code that reads one and code that reads the
    /// other reach separate fields.
    /// </summary>
    internal sealed class InstanceHolder01610
    {
        protected internal static readonly InstanceHolder01610 Instance;

        internal static readonly InstanceHolder01610 SharedInstance;
    }

    internal sealed class InstanceHolder01710
    {
        internal static readonly InstanceHolder01710 SharedInstance;
    }

    internal sealed class InstanceHolder01810
    {
        internal static readonly InstanceHolder01810 SharedInstance;
    }

    internal sealed class InstanceHolder0199
    {
        protected internal static readonly InstanceHolder0199 Instance;
    }

    internal sealed class InstanceHolder0209
    {
        protected internal static readonly InstanceHolder0209 Instance;
    }

    internal sealed class InstanceHolder02110
    {
        protected internal static readonly InstanceHolder02110 Instance;
    }

    internal sealed class InstanceHolder02210
    {
        protected internal static readonly InstanceHolder02210 Instance;
    }

    internal sealed class InstanceHolder02310
    {
        protected internal static readonly InstanceHolder02310 Instance;
    }

    internal sealed class InstanceHolder02410
    {
        internal static readonly InstanceHolder02410 SharedInstance;
    }

    internal sealed class InstanceHolder02510
    {
        protected internal static readonly InstanceHolder02510 Instance;
    }

    internal sealed class InstanceHolder02610
    {
        internal static readonly InstanceHolder02610 SharedInstance;
    }

    internal sealed class InstanceHolder02710
    {
        protected internal static readonly InstanceHolder02710 Instance;
    }

    internal sealed class InstanceHolder02810
    {
        internal static readonly InstanceHolder02810 SharedInstance;

        /// <summary>
        /// Declaration order only matters for the order in which static initializers run; with no
        /// initializers on either field, SharedInstance and Instance both stay null whichever comes
        /// first.
        /// </summary>
        protected internal static readonly InstanceHolder02810 Instance;
    }

    internal sealed class InstanceHolder0299
    {
        protected internal static readonly InstanceHolder0299 Instance;
    }

    internal sealed class InstanceHolder03010
    {
        protected internal static readonly InstanceHolder03010 Instance;
    }

    internal sealed class InstanceHolder03110
    {
        protected internal static readonly InstanceHolder03110 Instance;
    }

    internal sealed class InstanceHolder03210
    {
        internal static readonly InstanceHolder03210 SharedInstance;
    }

    internal sealed class InstanceHolder0339
    {
        internal static readonly InstanceHolder0339 SharedInstance;
    }

    internal sealed class InstanceHolder03410
    {
        internal static readonly InstanceHolder03410 SharedInstance;
    }

    internal sealed class InstanceHolder03510
    {
        internal static readonly InstanceHolder03510 SharedInstance;
    }

    internal sealed class InstanceHolder03610
    {
        protected internal static readonly InstanceHolder03610 Instance;
    }

    internal sealed class InstanceHolder03710
    {
        internal static readonly InstanceHolder03710 SharedInstance;
    }

    internal sealed class InstanceHolder03810
    {
        protected internal static readonly InstanceHolder03810 Instance;
    }

    internal sealed partial class AddedItemsReader
    {
        /// <summary>
        /// Instance can be set only while AddedItemsReader initializes, through a static field
        /// initializer or static constructor; once set there, every reader in the assembly sees the
        /// same reference.
        /// </summary>
        protected internal static readonly AddedItemsReader Instance;
    }

    internal sealed class InstanceHolder04010
    {
        internal static readonly InstanceHolder04010 SharedInstance;
    }

    internal sealed class InstanceHolder04110
    {
        protected internal static readonly InstanceHolder04110 Instance;
    }

    internal sealed class InstanceHolder04210
    {
        internal static readonly InstanceHolder04210 SharedInstance;
    }

    internal sealed class InstanceHolder04310
    {
        internal static readonly InstanceHolder04310 SharedInstance;
    }

    internal sealed class InstanceHolder04410
    {
        internal static readonly InstanceHolder04410 SharedInstance;
    }

    internal sealed class InstanceHolder04510
    {
        protected internal static readonly InstanceHolder04510 Instance;
    }

    internal sealed class InstanceHolder04610
    {
        internal static readonly InstanceHolder04610 SharedInstance;
    }

    internal sealed class InstanceHolder04710
    {
        protected internal static readonly InstanceHolder04710 Instance;
    }

    internal sealed class InstanceHolder04810
    {
        internal static readonly InstanceHolder04810 SharedInstance;
    }

    internal sealed class InstanceHolder0498
    {
        protected internal static readonly InstanceHolder0498 Instance;
    }

    internal sealed class InstanceHolder05010
    {
        protected internal static readonly InstanceHolder05010 Instance;

        /// <summary>
        /// As a second readonly field, SharedInstance follows the same rule as Instance: no
        /// assignment in this class, so it is null.
        /// </summary>
        internal static readonly InstanceHolder05010 SharedInstance;
    }

    internal sealed class InstanceHolder05110
    {
        internal static readonly InstanceHolder05110 SharedInstance;
    }

    internal sealed class InstanceHolder05210
    {
        protected internal static readonly InstanceHolder05210 Instance;
    }

    internal sealed class InstanceHolder05310
    {
        protected internal static readonly InstanceHolder05310 Instance;
    }

    internal sealed class InstanceHolder05410
    {
        protected internal static readonly InstanceHolder05410 Instance;
    }

    internal sealed class InstanceHolder05510
    {
        internal static readonly InstanceHolder05510 SharedInstance;
    }

    internal sealed class InstanceHolder05610
    {
        protected internal static readonly InstanceHolder05610 Instance;
    }

    internal sealed class InstanceHolder05710
    {
        internal static readonly InstanceHolder05710 SharedInstance;
    }

    internal sealed class InstanceHolder05810
    {
        protected internal static readonly InstanceHolder05810 Instance;
    }

    internal sealed class InstanceHolder05910
    {
        protected internal static readonly InstanceHolder05910 Instance;
    }

    internal sealed class InstanceHolder06010
    {
        protected internal static readonly InstanceHolder06010 Instance;
    }

    internal sealed class InstanceHolder06110
    {
        /// <summary>
        /// Unlike the self-typed holders, this field is writable and of an entity type, so it acts
        /// as one process-wide slot for a single ShareHolder. It starts null, each write replaces
        /// the previous reference, and there is no locking, so code that shares it across threads
        /// must coordinate access itself.
        /// </summary>
        internal static GarlaLio.Models.Entities.ShareHolder CurrentShareHolder;
    }

    internal sealed class InstanceHolder06210
    {
        protected internal static readonly InstanceHolder06210 Instance;
    }

    internal sealed class InstanceHolder06310
    {
        internal static readonly InstanceHolder06310 SharedInstance;
    }

    internal sealed class InstanceHolder06410
    {
        internal static readonly InstanceHolder06410 SharedInstance;
    }

    internal sealed class InstanceHolder06510
    {
        protected internal static readonly InstanceHolder06510 Instance;

        /// <summary>
        /// Both fields of InstanceHolder06510 are readonly and unassigned, so comparing them yields
        /// equality only because both are null.
        /// </summary>
        internal static readonly InstanceHolder06510 SharedInstance;
    }

    internal sealed class InstanceHolder0669
    {
        internal static readonly InstanceHolder0669 SharedInstance;
    }

    internal sealed class InstanceHolder06710
    {
        internal static readonly InstanceHolder06710 SharedInstance;
    }

    internal sealed class InstanceHolder06810
    {
        protected internal static readonly InstanceHolder06810 Instance;
    }

    internal sealed class InstanceHolder06910
    {
        protected internal static readonly InstanceHolder06910 Instance;
    }

    internal sealed class InstanceHolder07010
    {
        protected internal static readonly InstanceHolder07010 Instance;
    }

    internal sealed class InstanceHolder0719
    {
        internal static readonly InstanceHolder0719 SharedInstance;
    }

    internal sealed class InstanceHolder0729
    {
        internal static readonly InstanceHolder0729 SharedInstance;
    }

    internal sealed class InstanceHolder0739
    {
        protected internal static readonly InstanceHolder0739 Instance;
    }

    internal sealed class InstanceHolder07410
    {
        protected internal static readonly InstanceHolder07410 Instance;
    }

    internal sealed class InstanceHolder07510
    {
        protected internal static readonly InstanceHolder07510 Instance;
    }

    internal sealed class InstanceHolder07610
    {
        internal static readonly InstanceHolder07610 SharedInstance;
    }

    internal sealed class InstanceHolder07710
    {
        protected internal static readonly InstanceHolder07710 Instance;
    }

    internal sealed partial class TypeEquality
    {
        /// <summary>
        /// SharedInstance can be assigned only while TypeEquality initializes; after that, every
        /// caller in the assembly reads the same reference, or null if none was assigned.
        /// </summary>
        internal static readonly TypeEquality SharedInstance;
    }

    internal sealed class InstanceHolder07910
    {
        protected internal static readonly InstanceHolder07910 Instance;
    }

    internal sealed class InstanceHolder08010
    {
        protected internal static readonly InstanceHolder08010 Instance;
    }

    internal sealed class InstanceHolder08110
    {
        protected internal static readonly InstanceHolder08110 Instance;

        /// <summary>
        /// InstanceHolder08110 pairs Instance with SharedInstance, and each keeps its own default
        /// null.
        /// </summary>
        internal static readonly InstanceHolder08110 SharedInstance;
    }

    internal sealed class InstanceHolder08210
    {
        /// <summary>
        /// A writable slot for one ApDeckblattPage: it is null until some code assigns it, so any
        /// reader must set it first or check for null before dereferencing it.
        /// </summary>
        internal static GarlaLio.Documents.ApDeckblattPage CurrentDeckblattPage;
    }

    internal sealed class InstanceHolder08310
    {
        protected internal static readonly InstanceHolder08310 Instance;
    }

    internal sealed class InstanceHolder08410
    {
        internal static readonly InstanceHolder08410 SharedInstance;
    }

    internal sealed class InstanceHolder08510
    {
        protected internal static readonly InstanceHolder08510 Instance;
    }

    internal sealed class InstanceHolder08610
    {
        internal static readonly InstanceHolder08610 SharedInstance;
    }

    internal sealed class InstanceHolder08710
    {
        protected internal static readonly InstanceHolder08710 Instance;
    }

    internal sealed class InstanceHolder08810
    {
        internal static readonly InstanceHolder08810 SharedInstance;
    }

    internal sealed class InstanceHolder08910
    {
        protected internal static readonly InstanceHolder08910 Instance;
    }

    internal sealed class InstanceHolder09010
    {
        protected internal static readonly InstanceHolder09010 Instance;
    }

    internal sealed class InstanceHolder09110
    {
        protected internal static readonly InstanceHolder09110 Instance;

        /// <summary>
        /// Another class with both names; nothing links the two fields, and each holds null.
        /// </summary>
        internal static readonly InstanceHolder09110 SharedInstance;
    }

    internal sealed class InstanceHolder09210
    {
        protected internal static readonly InstanceHolder09210 Instance;
    }

    internal sealed class InstanceHolder09310
    {
        internal static readonly InstanceHolder09310 SharedInstance;
    }

    internal sealed class InstanceHolder09410
    {
        internal static readonly InstanceHolder09410 SharedInstance;
    }

    internal sealed class InstanceHolder09510
    {
        internal static readonly InstanceHolder09510 SharedInstance;
    }

    internal sealed partial class ExceptionMessageReader
    {
        /// <summary>
        /// Instance is fixed once ExceptionMessageReader finishes type initialization; code in the
        /// assembly reads it through the class name with no instance needed.
        /// </summary>
        protected internal static readonly ExceptionMessageReader Instance;
    }

    internal sealed class InstanceHolder09710
    {
        internal static readonly InstanceHolder09710 SharedInstance;
    }

    internal sealed class InstanceHolder0989
    {
        internal static readonly InstanceHolder0989 SharedInstance;
    }

    internal sealed class InstanceHolder09910
    {
        protected internal static readonly InstanceHolder09910 Instance;

        /// <summary>
        /// Paired with Instance above; neither field has an initializer, so both remain null.
        /// </summary>
        internal static readonly InstanceHolder09910 SharedInstance;
    }

    internal sealed class InstanceHolder10013
    {
        /// <summary>
        /// The holders from here on follow the same pattern as the earlier ones: one self-typed
        /// static readonly field that nothing assigns.
        /// </summary>
        internal static readonly InstanceHolder10013 SharedInstance;
    }

    internal sealed class InstanceHolder10113
    {
        internal static readonly InstanceHolder10113 SharedInstance;
    }

    internal sealed class InstanceHolder10213
    {
        protected internal static readonly InstanceHolder10213 Instance;
    }

    internal sealed class InstanceHolder10313
    {
        internal static readonly InstanceHolder10313 SharedInstance;
    }

    internal sealed class InstanceHolder10413
    {
        protected internal static readonly InstanceHolder10413 Instance;
    }

    internal sealed class InstanceHolder10513
    {
        internal static readonly InstanceHolder10513 SharedInstance;
    }

    internal sealed class InstanceHolder10613
    {
        protected internal static readonly InstanceHolder10613 Instance;
    }

    internal sealed class InstanceHolder10712
    {
        internal static readonly InstanceHolder10712 SharedInstance;
    }

    internal sealed class InstanceHolder10813
    {
        protected internal static readonly InstanceHolder10813 Instance;
    }

    internal sealed class InstanceHolder10913
    {
        protected internal static readonly InstanceHolder10913 Instance;
    }

    internal sealed class InstanceHolder11013
    {
        internal static readonly InstanceHolder11013 SharedInstance;
    }

    internal sealed class InstanceHolder11113
    {
        internal static readonly InstanceHolder11113 SharedInstance;
    }

    internal sealed class InstanceHolder11213
    {
        internal static readonly InstanceHolder11213 SharedInstance;
    }

    internal sealed class InstanceHolder11313
    {
        protected internal static readonly InstanceHolder11313 Instance;
    }

    internal sealed class InstanceHolder11413
    {
        internal static readonly InstanceHolder11413 SharedInstance;
    }

    internal sealed class InstanceHolder11513
    {
        internal static readonly InstanceHolder11513 SharedInstance;
    }

    internal sealed class InstanceHolder11613
    {
        protected internal static readonly InstanceHolder11613 Instance;
    }

    internal sealed class InstanceHolder11713
    {
        internal static readonly InstanceHolder11713 SharedInstance;
    }

    internal sealed class InstanceHolder11813
    {
        protected internal static readonly InstanceHolder11813 Instance;
    }

    internal sealed class InstanceHolder11912
    {
        protected internal static readonly InstanceHolder11912 Instance;
    }

    internal sealed class InstanceHolder12013
    {
        internal static readonly InstanceHolder12013 SharedInstance;

        /// <summary>
        /// InstanceHolder12013 lists SharedInstance before Instance; as with InstanceHolder02810,
        /// the order changes nothing because neither field is initialized.
        /// </summary>
        protected internal static readonly InstanceHolder12013 Instance;
    }

    internal sealed class InstanceHolder12113
    {
        internal static readonly InstanceHolder12113 SharedInstance;
    }

    internal sealed class InstanceHolder12213
    {
        protected internal static readonly InstanceHolder12213 Instance;
    }

    internal sealed class InstanceHolder12313
    {
        internal static readonly InstanceHolder12313 SharedInstance;
    }

    internal sealed class InstanceHolder12413
    {
        internal static readonly InstanceHolder12413 SharedInstance;
    }

    internal sealed class InstanceHolder12512
    {
        protected internal static readonly InstanceHolder12512 Instance;
    }

    internal sealed class InstanceHolder12613
    {
        protected internal static readonly InstanceHolder12613 Instance;
    }

    internal sealed class InstanceHolder12713
    {
        internal static readonly InstanceHolder12713 SharedInstance;
    }

    internal sealed class InstanceHolder12813
    {
        internal static readonly InstanceHolder12813 SharedInstance;
    }

    internal sealed class InstanceHolder12913
    {
        internal static readonly InstanceHolder12913 SharedInstance;
    }

    internal sealed class InstanceHolder13013
    {
        protected internal static readonly InstanceHolder13013 Instance;
    }

    internal sealed partial class RichTextEmptyCheck
    {
        /// <summary>
        /// Instance is readonly, so it can be set only while RichTextEmptyCheck initializes, and it
        /// is null unless that happens.
        /// </summary>
        protected internal static readonly RichTextEmptyCheck Instance;
    }

    internal sealed class ReportItemHolder
    {
        /// <summary>
        /// Writable static slot for one ReportItem, reached as ReportItemHolder.CurrentReportItem.
        /// Assigning a new item replaces the earlier reference in this field, and reading before
        /// any assignment returns null.
        /// </summary>
        internal static ReportGenerator.ReportModels.ReportItem CurrentReportItem;
    }

    internal sealed class InstanceHolder13313
    {
        protected internal static readonly InstanceHolder13313 Instance;
    }

    internal sealed class InstanceHolder13413
    {
        internal static readonly InstanceHolder13413 SharedInstance;
    }

    internal sealed class InstanceHolder13513
    {
        internal static readonly InstanceHolder13513 SharedInstance;
    }

    internal sealed class InstanceHolder13612
    {
        protected internal static readonly InstanceHolder13612 Instance;
    }

    internal sealed partial class InstanceHolder13711
    {
        /// <summary>
        /// InstanceHolder13711 is partial like the named readers, and its Instance can be set only
        /// during its own type initialization.
        /// </summary>
        protected internal static readonly InstanceHolder13711 Instance;
    }

    internal sealed partial class DataColumnAt
    {
        /// <summary>
        /// Instance can be assigned only while DataColumnAt initializes; after that the reference
        /// stays fixed for the life of the process.
        /// </summary>
        protected internal static readonly DataColumnAt Instance;
    }

    internal sealed class InstanceHolder13912
    {
        protected internal static readonly InstanceHolder13912 Instance;

        /// <summary>
        /// Second readonly slot of InstanceHolder13912, independent of Instance and likewise null.
        /// </summary>
        internal static readonly InstanceHolder13912 SharedInstance;
    }

    internal sealed class InstanceHolder1409
    {
        protected internal static readonly InstanceHolder1409 Instance;
    }

    internal sealed class PrinterHolder
    {
        /// <summary>
        /// Writable slot for one WpPrinter shared across the assembly: it starts null, the last
        /// assignment wins, and access is not synchronized, so callers on several threads must
        /// order writes and reads themselves.
        /// </summary>
        internal static GarlaLio.Reports.WpPrinter CurrentWpPrinter;
    }

    internal sealed class InstanceHolder1427
    {
        /// <summary>
        /// Same protected internal self-typed pattern; with no initializer the field reads as null.
        /// </summary>
        protected internal static readonly InstanceHolder1427 Instance;
    }

    internal sealed class InstanceHolder1436
    {
        internal static readonly InstanceHolder1436 SharedInstance;
    }

    internal sealed class InstanceHolder1444
    {
        /// <summary>
        /// Last holder in the namespace: an internal SharedInstance that nothing here assigns, so
        /// it stays null.
        /// </summary>
        internal static readonly InstanceHolder1444 SharedInstance;
    }
}
