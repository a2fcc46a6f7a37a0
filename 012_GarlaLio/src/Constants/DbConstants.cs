namespace GarlaLio.Helpers
{
    /// <summary>
    /// Table and column names for the SQL the data transfer writes by hand (DataTransfer/QueryHelper).
    /// Table names and the columns the entity model maps (Models/Entities, [Table]/[Column]) are
    /// taken from the model; a column the model does not map carries its own name.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// These are const, so their values are compiled into every caller. After changing one,
        /// rebuild each assembly that uses it.
        /// </summary>
        public static class DbMandant
        {
            public const string Table = "Mandant";
            /// <summary>
            /// Constant names differ from the columns they hold: Id is "MandantId", Name is
            /// "MandantName" and MandNr is "MandantNo". Hand-written SQL must use the values.
            /// </summary>
            public const string Id = "MandantId";
            public const string Name = "MandantName";
            public const string NameZusatz = "NameZusatz";
            public const string Strasse = "Strasse";
            public const string Plz = "Plz";
            public const string Ort = "Ort";
            public const string Land = "Land";
            public const string Gruppe = "Gruppe";
            public const string MandNr = "MandantNo";
            public const string MandNrSort = "MandNrSort";
            public const string StPFANr = "StPFANr";
            public const string LastUpdate = "LastUpdate";
            public const string IsObsolete = "IsObsolete";
            public const string IsArchived = "IsArchived";
            public const string IsTransferred = "IsTransferred";
            public const string TransferredGuid = "TransferredGuid";
            public const string TransferredDescription = "TransferredDescription";
            public const string HasVps = "HasVps";
            public const string MandantServerArchivePath = "MandantServerArchivePath";
            public const string Planwert = "Planwert";
            public const string IsKonzern = "IsKonzern";
        }

        public static class DbJahresabschluss
        {
            /// <summary>
            /// IsObsolete, IsArchived, IsTransferred, TransferredGuid, Planwert and
            /// MandantServerArchivePath repeat column names of Mandant, so a join of both tables
            /// must qualify them with the table.
            /// </summary>
            public const string Table = "Jahresabschluss";
            public const string Id = "JahresabschlussId";
            public const string JahresabschlussVersion = "JahresabschlussVersion";
            public const string Bemerkung = "Bemerkung";
            /// <summary>
            /// German constant names map to English columns here: IsGesperrt is "IsLocked",
            /// GesperrtDatum is "LockDate" and GesperrtUser is "LockedBy".
            /// </summary>
            public const string IsGesperrt = "IsLocked";
            public const string GesperrtDatum = "LockDate";
            public const string GesperrtUser = "LockedBy";
            public const string IsAbgeschlossen = "IsAbgeschlossen";
            public const string AbgeschlossenDatum = "AbgeschlossenDatum";
            public const string PruefungGestartetDatum = "PruefungGestartetDatum";
            public const string PruefungGestartetUser = "PruefungGestartetUser";
            public const string PruefungBeendet = "PruefungBeendet";
            public const string PruefungBeendetUser = "PruefungBeendetUser";
            public const string LastChange = "LastChange";
            public const string IsObsolete = "IsObsolete";
            public const string IsArchived = "IsArchived";
            public const string IsTransferred = "IsTransferred";
            public const string TransferredGuid = "TransferredGuid";
            public const string IsKonzernabschluss = "IsKonzernabschluss";
            public const string Konsolidiert = "Konsolidiert";
            public const string IsRisikogruppe = "IsRisikogruppe";
            public const string IsSchluessigkeit = "IsSchluessigkeit";
            public const string IsGoBD = "IsGoBD";
            public const string GoBDErlaeuterung = "GoBDErlaeuterung";
            public const string Planwert = "Planwert";
            public const string MandantServerArchivePath = "MandantServerArchivePath";
            public const string MandantServerHasPruefungsfeld = "MandantServerHasPruefungsfeld";
        }

        public static class DbWpDocument
        {
            /// <summary>
            /// This table name is plural, as are those of the values, folders, accounts,
            /// assignments and both record tables. Mandant and Jahresabschluss are singular.
            /// </summary>
            public const string Table = "WpDocuments";
            public const string Id = "Id";
            /// <summary>
            /// The Guid-named constants hold Id columns: JahresabschlussGuid is "JahresabschlussId"
            /// and ParentGuid is "ParentWpDocumentId".
            /// </summary>
            public const string JahresabschlussGuid = "JahresabschlussId";
            public const string ParentGuid = "ParentWpDocumentId";
            public const string DokumentName = "Name";
            /// <summary>
            /// Sortierung is the "Position" column, and DokumentName is "Name".
            /// </summary>
            public const string Sortierung = "Position";
            public const string Description = "Description";
            public const string DocumentType = "DocumentType";
            public const string DocumentStatus = "DocumentStatus";
            public const string FolderGuid = "FolderGuid";
            public const string FolderIndex = "FolderIndex";
            public const string FileId = "FileId";
            public const string Inhalt = "Inhalt";
            public const string SettingsText = "SettingsText";
            public const string CounterAccount = "CounterAccount";
            public const string HasAccess = "HasAccess";
            public const string SkipCalculateValues = "SkipCalculateValues";
            public const string WpDocumentIndex = "WpDocumentIndex";
            public const string WpDocumentIsFilled = "WpDocumentIsFilled";
            public const string WpDocumentIsActive = "WpDocumentIsActive";
            public const string IsEr = "IsEr";
            public const string IsDelete = "IsDelete";
            public const string IstGeaendert = "IstGeaendert";
            public const string IstGesperrt = "IstGesperrt";
            public const string IstGedrucktLatest = "IstGedrucktLatest";
            /// <summary>
            /// These column names contain "Ü", so the SQL text must keep that character intact.
            /// IsÜbersichtsblattValue starts with "Is", not "Ist".
            /// </summary>
            public const string IstÜbersichtsblatt = "IstÜbersichtsblatt";
            public const string IstÜbersichtsblattPreset = "IstÜbersichtsblattPreset";
            public const string IsÜbersichtsblattValue = "IsÜbersichtsblattValue";
            public const string IstÜberspringen = "IstÜberspringen";
            public const string Saldo = "Saldo";
            public const string ExternerSaldo = "ExternerSaldo";
            public const string KzExclude = "KzExclude";
            public const string BLatt_Kennzeichen = "BLatt_Kennzeichen";
        }

        public static class DbWpDocumentValue
        {
            public const string Table = "WpDocumentValues";
            public const string Id = "Id";
            /// <summary>
            /// WpDocumentGuid is the "WpDocumentId" column.
            /// </summary>
            public const string WpDocumentGuid = "WpDocumentId";
            public const string PersistenceId = "PersistenceId";
            public const string ColumnGuid = "ColumnGuid";
            public const string ColumnStringValue = "ColumnStringValue";
            public const string ColumnValueBytes = "ColumnValueBytes";
            public const string ValueAsString = "ValueAsString";
            public const string IsModified = "IsModified";
        }

        public static class DbWpFolder
        {
            public const string Table = "WpFolders";
            public const string Id = "Id";
            /// <summary>
            /// AbschlussGuid is "JahresabschlussId" and Name is "FolderName". ParentGuid keeps its
            /// own name as the column.
            /// </summary>
            public const string AbschlussGuid = "JahresabschlussId";
            public const string ParentGuid = "ParentGuid";
            public const string Name = "FolderName";
            public const string Description = "Description";
            public const string DeleteState = "DeleteState";
            public const string TransferGuid = "TransferGuid";
        }

        public static class DbNotiz
        {
            public const string Table = "Notes";
            public const string Id = "Id";
            public const string PersistenceId = "PersistenceId";
            public const string IstAktiv = "IstAktiv";
        }

        public static class DbAccount
        {
            public const string Table = "Accounts";
            public const string Id = "Id";
            /// <summary>
            /// Accounts call the year column "JahresabschlussId", while AccountingRecords,
            /// AccountingRecordTargets and AccountToWpDocumentAssignments call it
            /// "JahresabschlussGuid".
            /// </summary>
            public const string JahresabschlussGuid = "JahresabschlussId";
            public const string Name = "Name";
            /// <summary>
            /// KontoNr is the "Number" column, and Saldo is the "Value" column.
            /// </summary>
            public const string KontoNr = "Number";
            public const string Saldo = "Value";
            public const string ERSaldo = "ERSaldo";
            public const string VzKontoGuid = "VzKontoGuid";
            public const string VzKontoNr = "VzKontoNr";
            public const string VzSaldo = "VzSaldo";
            public const string IsESTChanged = "IsESTChanged";
        }

        public static class DbAccountToWpDocumentAssignments
        {
            public const string Table = "AccountToWpDocumentAssignments";
            public const string Id = "Id";
            /// <summary>
            /// AccountGuid and WpDocumentGuid hold the Id columns "AccountId" and "WpDocumentId".
            /// </summary>
            public const string AccountGuid = "AccountId";
            public const string WpDocumentGuid = "WpDocumentId";
            public const string KontonNr = "KontonNr";
            public const string JahresabschlussGuid = "JahresabschlussGuid";
        }

        public static class DbAccountingRecord
        {
            public const string Table = "AccountingRecords";
            public const string Id = "Id";
            public const string Description = "Description";
            /// <summary>
            /// Saldo is "BookingValue", IsSoll is "IsDebit" and KontoId is "SourceAccountId". The
            /// target table uses the same two value columns.
            /// </summary>
            public const string Saldo = "BookingValue";
            public const string IsSoll = "IsDebit";
            public const string KontoId = "SourceAccountId";
            public const string AccountNr = "AccountNr";
            public const string IsEr = "IsEr";
            public const string IsJahresfreieBuchung = "IsJahresfreieBuchung";
            public const string IsPrueferBuchung = "IsPrueferBuchung";
            public const string JahresabschlussGuid = "JahresabschlussGuid";
        }

        public static class DbAccountingRecordTarget
        {
            public const string Table = "AccountingRecordTargets";
            public const string Id = "Id";
            /// <summary>
            /// AccountGuid is "TargetAccountId", the counterpart of SourceAccountId in
            /// AccountingRecords. IndexValue is "Position".
            /// </summary>
            public const string AccountGuid = "TargetAccountId";
            public const string Saldo = "BookingValue";
            public const string IsSoll = "IsDebit";
            public const string IndexValue = "Position";
            public const string IsEr = "IsEr";
            public const string GrundlagenPositionGuid = "GrundlagenPositionGuid";
            public const string JahresabschlussGuid = "JahresabschlussGuid";
        }
    }
}
