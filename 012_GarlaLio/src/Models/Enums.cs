/*
 * Shared model constants: combinable bit flags for worksheet cells, integer codes for mapping
 * schemas, and enums for backup state, virtual mapping positions and domain scope.
 */
using Mindscape.LightSpeed;
using System;
using System.Reflection.Emit;
using System.Transactions;

namespace GarlaLio.Models
{
    /// <summary>
    /// Each member is a distinct bit, so values combine with OR and are tested with AND; for
    /// example Indented | Readonly is 5, and 5 &amp; Readonly is nonzero.
    /// </summary>
    [Flags]
    public enum WpCellFlags
    {
        None = 0x0000, //0
        Indented = 0x0001, //1
        DoubleIndented = 0x0002, //2
        Readonly = 0x0004, //4
        PartialyEditable = 0x0008, //8
        TitleFirst = 0x0010, //16
        TitleLast = 0x0020, //32
        FinalSum = 0x0040, //64
        PartialSum = 0x0080, //128
        NoRowSum = 0x0100, //256
        TitleEditable = 0x0200, //512
    }

    /// <summary>
    /// Plain int constants rather than an enum, so they compare directly with integer fields. Being
    /// const, they are copied into callers at compile time.
    /// </summary>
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
    }

    /// <summary>
    /// Members take numbers from 0 in declaration order, so inserting or reordering one changes the
    /// number of every later member.
    /// </summary>
    public enum BackupStatus
    {
        Undefined,
        Saved,
        Temp,
        MarkedForDeletion,
        Error,
        // the states the client archive (DataBackup) sets and reads
        BackupInProgress,
        NewJahr,
        BackupCompleted,
        BackupNotStarted,
        Original
    }

    public enum VirtualMappingType
    {
        None,
        AnlageVermoegen,
        UmlaufVermoegen,
        BeforeAnlageUmlaufVermoegenBlock,
        AfterAnlageUmlaufVermoegenBlock,
        BetweenAnlageUmlaufVermoegen,
    }

    public enum DomainType
    {
        Global,
        Mandant,
        Jahresabschluss,
        WpDefaultDocument,
        WpDocument,
        WpSetting,
    }
}
