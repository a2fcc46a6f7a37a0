using System;
using System.Collections.Generic;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        private sealed partial class TimeItemMatchContext
        {
            internal bool MatchesTimeItem(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                Guid guid = legacyInfo.OldDocumentId;
                // A time item without an entity id never matches any legacy document.
                Guid? entityId1 = this.TimeItem.EntityId;
                if (!entityId1.HasValue)
                    return false;
                Guid guid1 = guid;
                Guid gotoId = entityId1.Value;
                return guid1 == gotoId;
            }
        }

        private sealed class DocumentIdPairMatch
        {
            public Guid LegacyId;
            public Guid OtherId;

            internal bool MatchesLegacyId(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                // Compares the candidate's new id with LegacyId, while MatchesOtherId below
                // compares the old id.
                return legacyInfo.NewDocumentId == this.LegacyId;
            }

            internal bool MatchesOtherId(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                return legacyInfo.OldDocumentId == this.OtherId;
            }
        }

        private sealed class DocumentTypeFilter
        {
            public int ExpectedTypeId;

            internal bool MatchesExpectedType(WpDocument document)
            {
                // A document with no RelatedFile value never matches a type.
                return document.RelatedFile.HasValue && document.RelatedFile.Value == this.ExpectedTypeId;
            }
        }

        private sealed class DocumentValueFilter
        {
            public WpDocument Document;

            internal bool MatchesDocumentValue(WpDocumentValue documentValue)
            {
                return documentValue.DocumentId == this.Document.Id;
            }
        }

        private sealed class FolderFilter
        {
            public WpFolder Folder;

            internal bool MatchesFolder(WpFolder folder)
            {
                Guid? nullable1 = folder.ParentId;
                Guid? nullable2 = this.Folder.ParentId;
                // A parent set on only one side never matches; two root folders (both parents
                // null) always match each other.
                if (nullable1.HasValue != nullable2.HasValue)
                    return false;
                if (!nullable1.HasValue)
                    return true;
                return nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault();
            }

            internal bool MatchesAttachmentName(Attachment attachment)
            {
                // An attachment with no related file matches every folder. Otherwise the text must
                // equal the folder Id's default Guid string exactly, and Guid.ToString gives
                // lowercase hex, so uppercase text never matches.
                return string.IsNullOrEmpty(attachment.RelatedFile) || string.Equals(attachment.RelatedFile, this.Folder.Id.ToString(), StringComparison.Ordinal);
            }
        }

        private sealed class DocumentKeyHolder
        {
            public KeyValuePair<Guid, Guid> GuidPair;

            internal bool MatchesPairKey(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                return legacyInfo.OldDocumentId == this.GuidPair.Value;
            }
        }

        private sealed class DocumentLookup
        {
            public GarlaLio.DataTransfer.Structures.LegacyDocumentInfo Legacy;
            public Func<GarlaLio.DataTransfer.Structures.LegacyDocumentInfo, bool> Predicate;

            internal bool MatchesLegacyDocument(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                Guid guid = legacyInfo.OldDocumentId;
                // A null OldDocumentId on the held document means no candidate matches.
                Guid? nullable = this.Legacy.OldDocumentId;
                if (!nullable.HasValue)
                    return false;
                Guid guid1 = guid;
                Guid guid2 = nullable.Value;
                return guid1 == guid2;
            }
        }

        private sealed class TransferContext
        {
            public DbTransferInfo Info;
            public Guid Key;
        }

        private sealed class SettingHolder
        {
            public WpSetting Setting;
        }

        private sealed class AltSettingHolder
        {
            public WpSetting AltSetting;
        }

        private sealed class TeamAssignmentContext
        {
            public Jahresabschluss AnnualReport;
            public PruefungsTeamMitglied OtherTeamMember;

            internal bool MatchesTeamMember(PruefungsTeamMitglied teamMember)
            {
                // Every field must be equal and the candidate must not be deleted. Nullable dates
                // compare lifted, so two null end dates count as equal and null against a date
                // does not.
                return teamMember.Id == this.OtherTeamMember.Id && teamMember.PruefungId == this.OtherTeamMember.PruefungId && (teamMember.PruefungsTeamId == this.OtherTeamMember.PruefungsTeamId && teamMember.UnitId == this.OtherTeamMember.UnitId) && (teamMember.EmployeeId == this.OtherTeamMember.EmployeeId && teamMember.BeginDate == this.OtherTeamMember.BeginDate) && (teamMember.EndDate == this.OtherTeamMember.EndDate && teamMember.IsPruefungsTeilleiter == this.OtherTeamMember.IsPruefungsTeilleiter) && !teamMember.Deleted;
            }
        }

        private sealed class DictionaryTextAppender
        {
            public StringBuilder Output;

            internal void AppendEntryValue(Dictionary<string, object> row)
            {
                // COLNAMES goes into the script as is. A non-string value throws
                // InvalidCastException on the cast.
                this.Output.AppendLine("Insert ADL_RISK_RESPONSE_DOCUMENT (" + (string)row["COLNAMES"] + ")");
            }
        }

        private sealed class ChangeLogContext
        {
            public StringBuilder FieldOutput;

            internal void AppendFieldValue(Dictionary<string, object> row)
            {
                // Single quotes are doubled so the number stays one SQL string literal: O'12
                // becomes 'O''12'. Convert.ToString turns null or DBNull into an empty string, so
                // such a row targets OLD_DOCUMENT_NUMBER = ''.
                this.FieldOutput.AppendLine(string.Format("UPDATE OLD_DOCUMENT_NUMBER SET NEW_DOCUMENT_ID = NULL WHERE OLD_DOCUMENT_NUMBER = '{0}'", (object)Convert.ToString(row["OLD_DOCUMENT_NUMBER"]).Replace("'", "''")));
            }
        }

        private sealed class DictionaryGuidMatch
        {
            public string GuidText;
            public Dictionary<string, object> Values;

            internal bool MatchesGuidValue(Dictionary<string, object> row)
            {
                // Unboxing throws if the column holds DBNull or anything but a Guid.
                Guid guid1 = (Guid)row["OLD_DOCUMENT_ID"];
                // GuidText is parsed again on every call and throws FormatException if it is not a
                // valid Guid.
                Guid guid2 = new Guid(this.GuidText);
                return guid1 == guid2;
            }

            internal bool MatchesValueField(Dictionary<string, object> row)
            {
                // object.Equals compares the boxed values, so the types must agree too: a boxed
                // int 5 does not equal a boxed long 5. A null value in the row throws.
                return row["OLD_DOCUMENT_NUMBER"].Equals(this.Values["OLD_DOCUMENT_NUMBER"]);
            }
        }
    }
}
