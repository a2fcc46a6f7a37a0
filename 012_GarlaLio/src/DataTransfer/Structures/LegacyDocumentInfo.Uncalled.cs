// Members of LegacyDocumentInfo that nothing calls: they read a legacy paragraph table (WpParagraph/WpParagraph2011)
// through Globals.CgManager and use Define/WpParagraph/RelationshipState members that exist nowhere in this build;
// moved verbatim from LegacyDocumentInfo.cs.
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Extensions;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer.Structures
{
    public partial class LegacyDocumentInfo
    {
        public string TSClassNameSpace
        {
            get
            {
                if (TargetWpDoc != null)
                {
                    if (TargetWpDoc.Define != null)
                    {
                        return TargetWpDoc.Define.ClassNameSpace;
                    }
                }
                return ClassNameSpace;
            }
        }

        public string TSClassName
        {
            get
            {
                if (TargetWpDoc != null)
                {
                    if (TargetWpDoc.Define != null)
                    {
                        return TargetWpDoc.Define.ClassName;
                    }
                }
                return ClassName;
            }
        }

        public string TSName
        {
            get
            {
                if (TargetWpDoc != null)
                {
                    if (TargetWpDoc.Define != null)
                    {
                        // The target name is used only when a define exists, the same as for the
                        // class properties, even though the name comes from the document itself.
                        return TargetWpDoc.Name;
                    }
                }
                return Name;
            }
        }

        public int? TSPosition
        {
            get
            {
                if (TargetWpDoc != null)
                {
                    if (TargetWpDoc.Define != null)
                    {
                        // Documents placed beyond EXTERNAL_POS_START keep their own position; all
                        // others take the position defined for DbSoft.
                        return TargetWpDoc.Position > Public.EXTERNAL_POS_START ? TargetWpDoc.Position : TargetWpDoc.Define.PositionDbSoft;
                    }
                }
                return Position;
            }
        }

        public Guid? TSDefaultDocumentId
        {

            get
            {
                if (TargetWpDoc != null)
                {
                    // Once a target exists, its Define_Id is returned even when it is null; the
                    // legacy id is not used as a fallback.
                    return TargetWpDoc.Define_Id;
                }
                return DefaultDocumentId;
            }
        }

        public Guid? TSParentId
        {
            get
            {
                Guid? parentId = null;
                // A real child reports its legacy parent id. Otherwise a matched document reports
                // its define id, and an unmatched one reports null.
                if (Parent != null && Parent.RelationshipState == RelationshipState.Child)
                {
                    // Guid.Parse throws if ParentId is not a Guid string.
                    parentId = Guid.Parse(Parent.ParentId);
                }
                else if (TargetWpDoc != null)
                {
                    parentId = TSDefaultDocumentId;
                }
                return parentId;
            }
        }

        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void FindTargetDocuments(List<WpDocument> documents)
        {

            // Parents must be resolved before the document itself, because a user-defined child
            // takes its target from Parent.TargetParentDoc.
            if (Parent != null)
            {
                if (Parent.IsUserDefined)
                {
                    // User-defined parents are matched by paragraph Guid; standard parents are
                    // matched by Define_Id and must not be user-defined themselves.
                    this.Parent.TargetParentDoc = documents.FirstOrDefault(cf => cf.WpParagraph.Guid == Guid.Parse(Parent.ParentId));
                }
                else
                {
                    this.Parent.TargetParentDoc = documents.FirstOrDefault(cf => cf.WpParagraph.Define_Id == Guid.Parse(Parent.ParentId) && cf.WpParagraph.IsUserDefined == false);
                }
            }

            // A user-defined document that is not a child keeps TargetWpDoc unchanged, so the TS
            // properties fall back to the legacy values.
            if (IsUserDefined)
            {
                if (Parent != null)
                {
                    if (Parent.RelationshipState == RelationshipState.Child)
                    {
                        // A user-defined child has no new counterpart of its own and is mapped
                        // onto its parent's paragraph. If no parent was found, TargetParentDoc is
                        // null and this lookup throws.
                        this.TargetWpDoc = documents.FirstOrDefault(cf => cf.WpParagraph.Guid == Parent.TargetParentDoc.WpParagraph.Guid);
                        return;
                    }
                }
            }
            else
            {
                // TSDefaultDocumentId is read while TargetWpDoc may still be set from an earlier
                // call; on a first call it is the legacy DefaultDocumentId.
                this.TargetWpDoc = documents.FirstOrDefault(cf => cf.WpParagraph.Define_Id == TSDefaultDocumentId);
                return;
            }
        }

        /// <summary>
        /// Because the transfer entities "manages" old databases, this explicitly creates a connection to the client database.
        /// </summary>
        /// <returns></returns>
        private static System.Data.SqlClient.SqlConnection CreateConnection()
        {
            // Opens against the configured connection string; GetDocuments then switches to the
            // database named by the db type.
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Globals.CgManager.CurrentConfig.DbConnection);
            return conn;
        }

        public static List<LegacyDocumentInfo> GetDocuments(Guid jahresabschlussId, GarlaLioDbType dbType, string aditionalConditions = null)
        {
            // Selects which schema is queried: the 2011 table is filtered by KanzleiId and
            // TemplateType, and every other database is filtered by JahresabschlussId.
            bool is2011 = dbType == GarlaLioDbType.EmptyWp2011 || dbType == GarlaLioDbType.POW2011;
            bool is2012 = dbType.IsEqual(GarlaLioDbType.TelririxClient2012Backup, GarlaLioDbType.TelririxClient2012);
            List<LegacyDocumentInfo> docInfos = new List<LegacyDocumentInfo>();
            try
            {
                using (System.Data.SqlClient.SqlConnection conn = CreateConnection())
                {
                    conn.Open();
                    // The database name is the enum member's name, so renaming a GarlaLioDbType
                    // value changes which database is opened.
                    conn.ChangeDatabase(dbType.ToString());
                    System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
                    if (is2011)
                    {
                        string sql = @"SELECT [Id], [Guid], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph2011] WHERE [KanzleiId] = @kanzleiId AND [TemplateType] = 3";
                        if (dbType.IsEqual(GarlaLioDbType.EmptyWp2011, GarlaLioDbType.POW2011))
                        {
                            // TemplateType 1 rows are unioned in. Except for the empty and POW
                            // databases, rows with ClassName UnknownDocument are left out.
                            sql += " UNION SELECT [Id], [Guid], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph2011] WHERE [KanzleiId] = @kanzleiId AND [TemplateType] = 1";
                        }
                        else if (dbType.IsEqual(GarlaLioDbType.TelririxClient2011Backup) && is2012)
                        {
                            sql += " UNION SELECT [Id], [Guid], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph2011] WHERE [KanzleiId] = @kanzleiId AND [TemplateType] = 1";
                        }
                        else
                        {
                            sql += " UNION SELECT [Id], [Guid], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph2011] WHERE [KanzleiId] = @kanzleiId AND [TemplateType] = 1 AND [ClassName] <> N'UnknownDocument'";
                        }

                        if (dbType.IsEqual(GarlaLioDbType.TelririxClient2011Backup))
                        {
                            sql += " UNION SELECT [Id], [Guid], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph2011] WHERE [KanzleiId] = @kanzleiId AND [TemplateType] = 42";
                        }

                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("kanzleiId", jahresabschlussId);
                    }
                    else
                    {
                        string sql = @"SELECT [ParagraphId], [DefineId], [Name], [IsUserDefined], [Position], [ClassName], [ClassNameSpace], [IsVisibleInMenu], [DefaultDocumentId], [DefaultDocumentVersion], [Mapping] FROM [WpParagraph] WHERE [JahresabschlussId] = @jahresabschlussId";
                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("jahresabschlussId", jahresabschlussId);
                    }
                    if (!aditionalConditions.IsNullOrEmpty())
                    {
                        // The extra conditions are appended as raw SQL after the whole statement.
                        // With the 2011 UNION query, they bind only to its last SELECT.
                        cmd.CommandText = String.Format("{0} {1}", cmd.CommandText, aditionalConditions);
                    }

                    using (System.Data.SqlClient.SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The 2011 query returns a column named Id, but the other query
                            // returns ParagraphId and DefineId. Reading "Id" from that one throws,
                            // and the catch below then returns an empty or partial list.
                            Guid id = (Guid)reader["Id"];
                            Guid defaultDocumentId = (Guid)reader["DefaultDocumentId"];
                            // The name comes from the Guid column, falling back to DefineGuid when
                            // it is empty.
                            string guid = reader.TryParse<string>(new string[] { "Guid" });
                            if ( guid.IsNullOrEmpty())
                            {
                                guid = reader.TryParse<string>(new string[] { "DefineGuid" });
                            }
                            int position = reader.TryParse<int>(new string[] { "Position" });
                            int mapping = reader.TryParse<int>(new string[] { "Mapping" });
                            string className = reader.TryParse<string>(new string[] { "ClassName" });
                            string classNameSpace = reader.TryParse<string>(new string[] { "ClassNameSpace" });
                            bool isUserDefined = (bool)reader["IsUserDefined"];
                            bool isVisibleInMenu = reader.TryParse<bool>(new string[] { "IsVisibleInMenu" });
                            int defaultDocumentVersion = reader.TryParseDefault<int>(new string[] { "DefaultDocumentVersion" });
                            // When a parent id is present, the sibling comes from DefineGuid.
                            // Otherwise it starts as NOT_AVAILABLE and, if that is empty, falls
                            // back to Guid.
                            Guid? parentId = reader.Parse<Guid?>("ParentId");
                            string sibling = TelririxApplicationBase.NOT_AVAILABLE;
                            if (parentId.HasValue)
                            {
                                sibling = reader.TryParse<string>(new string[] { "DefineGuid" });
                            }
                            if(sibling.IsNullOrEmpty())
                            {
                                sibling = reader.TryParse<string>(new string[] { "Guid" });
                            }
                            LegacyDocumentInfo docInfo = new LegacyDocumentInfo
                            {
                                Id = id,
                                DefaultDocumentId = defaultDocumentId,
                                Name = guid,
                                IsUserDefined = isUserDefined,
                                Position = position,
                                ClassName = className,
                                ClassNameSpace = classNameSpace,
                                IsVisibleInMenu = isVisibleInMenu,
                                DefaultDocumentVersion = defaultDocumentVersion,
                                Mapping = mapping,
                                Parent = new LegacyDocumentParentInfo(parentId, defaultDocumentId, sibling, isUserDefined, defaultDocumentVersion)
                            };
                            docInfos.Add(docInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (_log.IsErrorEnabled)
                {
                    _log.Error(e);
                }
            }

            return docInfos;
        }

        public static void CreateUserDefinedParents(List<LegacyDocumentInfo> transferedDocs, List<LegacyDocumentInfo> allDocs)
        {
            // Iterates by index against a live Count on purpose: parents appended during the loop
            // are visited too, so a user-defined parent that is itself a child pulls in its own
            // parent on a later pass. A foreach would throw when the list grows.
            for (int pos = 0; pos < transferedDocs.Count; pos++)
            {

                LegacyDocumentInfo legacyDoc;
                // Maybe because we transfer to CLIENT we do have user defined child documents should find their user defined parent.
                legacyDoc = transferedDocs[pos];
                if (legacyDoc.Parent != null)
                {
                    if (legacyDoc.Parent.RelationshipState == RelationshipState.Child)
                    {

                        if (legacyDoc.Parent.IsUserDefined)
                        {
                            // A parent already in the transfer set is never added again, which
                            // keeps the list free of duplicates and lets the loop end.
                            LegacyDocumentInfo parent = transferedDocs.FirstOrDefault(cf => cf.Id == Guid.Parse(legacyDoc.Parent.ParentId));
                            if (parent == null)
                            {
                                // Falls back to the full document list only when the parent is
                                // missing from the transfer set; a parent absent from both is
                                // skipped and the child stays without one.
                                parent = allDocs.FirstOrDefault(cf => cf.Id == Guid.Parse(legacyDoc.Parent.ParentId));
                                if (parent != null)
                                {
                                    transferedDocs.Add(parent);
                                }
                            }
                        }
                    }

                }
            }
        }

    }
}
