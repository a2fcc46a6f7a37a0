/*
 * Adds draft material entries to the stored default data. For each of 22 positions, Up builds an
 * SQL insert for a document and one for a folder through DefaultConfigHelpers, then runs both with
 * ExecuteNativeCommand. The positions come in eleven groups of two. Each group shares one
 * fdMaterialGuid and one parentFolderGuid, set before the group, while documentGuid and folderGuid
 * are set anew for every position. Within a position the document is written first, and the folder
 * then receives that document's GUID, which ties the two rows together.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using WPLocalizationManager;

namespace MigrationManager
{
    /// <summary>
    /// The Description text names the step, and the Migration attribute supplies the version string
    /// that LightSpeed uses to identify and order this migration against the others.
    /// </summary>
    [Description("AddAdditionalUserdefinedPositions")]
    [Migration("20111124135625")]
    public class AddAdditionalUserdefinedPositions : Migration
    {

        /// <summary>
        /// Issues 44 statements strictly in source order. Each ExecuteNativeCommand call runs the
        /// SQL text returned by the helper, so every value below reaches the database only through
        /// what GetSQLInsertDefaultDocument and GetSQLInsertDefaultFolder build from their
        /// arguments.
        /// </summary>
        public override void Up()
        {
            //new documents
            Guid fdMaterialGuid = new Guid("3131F89A-0F62-4D19-8A4F-01E9F34EB9E9");
            // All folder inserts in this group receive this same parentFolderGuid, so both folders
            // of a group share one parent argument.
            Guid parentFolderGuid = new Guid("0734E37A-C4E2-441E-B421-2493E9725411");

            // documentGuid identifies the new document row and is passed again to the folder
            // insert two lines later. Change both uses together when a position is copied.
            Guid documentGuid = new Guid("2B9128DD-5FF2-489B-8931-17954A9A95D2");
            // folderGuid identifies the folder row and must differ for every position, since
            // reusing a value from an earlier block would submit the same identifier twice.
            Guid folderGuid = new Guid("CB06A040-C02C-4280-B803-14EEDEA44CD1");
            // The four empty strings, the XXP numbering value cast to int and the boolean flags
            // are identical in all 22 document calls; only documentGuid and fdMaterialGuid vary.
            // The name 'Material-Entwurf' is fixed, while the display text is read from
            // GlobalStrings.TXTDraftMaterial when Up runs, so it stores whatever that property
            // returns at that moment.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            // The two-character code ('05' here) is the only literal that differs between folder
            // calls. The parent and document GUIDs link this folder to the group's parent and to
            // the document written on the previous line, and the name 'Entwurf' and the flags are
            // the same in every folder call.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "05", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Second position of the first group: it gets new document and folder GUIDs, but
            // fdMaterialGuid and parentFolderGuid keep the values set at the top. Both documents
            // therefore share that value, and both folders share the parent.
            documentGuid = new Guid("A8D0EBE1-E4BB-4B84-9F89-01E4CC0C854E");
            folderGuid = new Guid("D0F8A505-350C-4BC9-B72E-D132D3572A1F");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            // Code '06' follows '05'. The codes are plain strings, so their uniqueness rests only
            // on these literals, which are all different within this method.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "06", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Start of the second group. Both shared GUIDs are replaced before any insert, so the
            // next two positions (codes '08' and '09') use the new pair. Moving these assignments
            // below the first insert would attach that position to the previous group.
            fdMaterialGuid = new Guid("29F4F14C-8501-4EBB-BB2C-506839E31A8D");
            parentFolderGuid = new Guid("6D1E6249-567A-4805-A998-D97E0A16188D");

            documentGuid = new Guid("72ADB199-1764-4870-8B42-DDDFD77B3189");
            folderGuid = new Guid("DE052B37-A00F-4D1A-9BBC-97B13E770BB5");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "08", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("D959138B-80F6-4253-A560-702CCC106AB3");
            folderGuid = new Guid("E8F2AB7D-759B-48C5-8010-3D3BDBACE281");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "09", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Third group, codes '0A' and '0B'. The codes in this method are not contiguous ('07',
            // '11', '17' to '1F', '22' and '23' are absent); this migration writes only the listed
            // ones and leaves any others untouched.
            fdMaterialGuid = new Guid("38FB86BF-1C25-4891-9008-3D11AC91241C");
            parentFolderGuid = new Guid("3AD1CB05-69FE-44F9-9936-6CD521076D03");

            documentGuid = new Guid("F8801D7B-8400-4226-9C75-0D32539F74EE");
            folderGuid = new Guid("B272EF6E-6FBF-495C-9E36-03A1F98F3F52");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0A", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("52358E58-B32D-4E4F-BA1A-F9EEFFB4A559");
            folderGuid = new Guid("B1E4A9A8-534C-4F62-ADDF-C67994FD4742");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0B", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Fourth group, codes '0C' and '0D'. It follows the same pattern: one shared pair of
            // GUIDs, then two positions that each write the document first and the folder second.
            fdMaterialGuid = new Guid("1D5A5052-7937-4717-A59F-45607B7BAEDF");
            parentFolderGuid = new Guid("4FDAA9F4-EEF2-41A4-B2EB-CACC2C5E8A59");

            documentGuid = new Guid("4789F474-CE33-4962-B96E-2C8670FFAFEF");
            folderGuid = new Guid("39961D99-ADB5-480C-B8F7-0F218BE6AE2E");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0C", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("450A44B2-E08B-493F-9D84-E358DEA64D7A");
            folderGuid = new Guid("DD812DCF-B284-4A86-B308-72E022F61FCD");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0D", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Fifth group, codes '0E' and '0F', again with one shared fdMaterialGuid and
            // parentFolderGuid for both positions.
            fdMaterialGuid = new Guid("E0929CE7-8A19-48E9-AA3E-BF7F88DC2A0E");
            parentFolderGuid = new Guid("E76CB875-C91A-4289-BCC0-B7A841D96FDF");

            documentGuid = new Guid("BB796E7F-DCB5-43B9-A8D1-32D126DBAA73");
            folderGuid = new Guid("818B4223-4494-40AB-9386-D29A28CCBBAD");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0E", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("C0A34D29-5851-43EF-B9A3-17B1DF577888");
            folderGuid = new Guid("877BA38E-F8FB-4503-9CF7-730F78F26A30");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "0F", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Sixth group, codes '10' and '12'. As the literals show, the second position skips
            // '11'.
            fdMaterialGuid = new Guid("599AFE9D-366C-40BF-9A0E-31C7389B8F8B");
            parentFolderGuid = new Guid("26D57D4A-17C2-4792-AE9A-B9FF7BE81CCF");

            documentGuid = new Guid("00207DAA-1F5D-4587-8CF2-138BD2411552");
            folderGuid = new Guid("F0118E85-B03B-45B7-8EFE-30F11B186582");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "10", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("B3D8F8DB-CF6E-412F-B55B-2ED21F8F90A0");
            folderGuid = new Guid("6093B0C9-9DE3-4F1C-B2ED-376AA44CAADE");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "12", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            fdMaterialGuid = new Guid("FB024MAP-E5B6-4E32-9C12-D3ECFD4238BF");
            parentFolderGuid = new Guid("D50A08DA-7762-4029-A957-BBFDE34C209F");

            // Seventh group, codes '13' and '14', each with its own document and folder GUIDs.
            documentGuid = new Guid("E98587CD-A945-4130-93D1-3C32DC3B7EC2");
            folderGuid = new Guid("861F3B74-9490-43D4-9BF9-BBBCE1601F35");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "13", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("927E1C97-E2FD-44A0-B05E-4F7B5E0C7540");
            folderGuid = new Guid("C76245C4-FDA8-486E-B1A0-9111A3143CB9");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "14", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Eighth group, codes '15' and '16'.
            fdMaterialGuid = new Guid("652123D5-2936-4796-9764-8B6C9F1BDC77");
            parentFolderGuid = new Guid("51C19E71-756D-4DD4-B371-A7FFDD4C12E1");

            documentGuid = new Guid("66D51970-DCE6-409D-ADB3-AAFF9992C2C3");
            folderGuid = new Guid("1F42568D-EEC1-49C0-B66A-10A793EBCBC9");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "15", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("9C13216B-1528-4B1D-9A7E-71664BE49800");
            folderGuid = new Guid("2798DE08-EDEB-4A23-B6F5-57DC0F3916D3");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "16", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Ninth group, codes '20' and '21'.
            fdMaterialGuid = new Guid("A0DFC781-210E-47C0-879F-31F0FD4C2580");
            parentFolderGuid = new Guid("E7CEA0DC-62A2-4557-9245-252E8025128C");

            documentGuid = new Guid("FF107C42-EB2A-48D5-8120-F400023A7E37");
            folderGuid = new Guid("C1EB2D16-A6BD-41E3-8E5B-013C2020C367");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "20", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("2DBDA09E-D4C4-4CAE-BA93-C87CE4FDA709");
            folderGuid = new Guid("6B54B914-96DC-4235-94AA-FB2FF2ED4F8E");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "21", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Tenth group, codes '24' and '25'. Guid parsing ignores letter case, so this
            // lower-case literal is read the same way as the upper-case ones.
            fdMaterialGuid = new Guid("9019fe29-c1bd-48aa-adea-5b0edf866338");
            parentFolderGuid = new Guid("4F2E574F-FB3B-4F58-9759-23A232D983E6");

            documentGuid = new Guid("59E3A215-3A7A-4613-A936-D7D94AE47DBE");
            folderGuid = new Guid("B1F56D38-74B1-46C7-B16A-3A10A74562EB");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "24", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("F1C8431D-8A30-4BCA-A282-6DFC750EEED7");
            folderGuid = new Guid("995720EF-A484-43D8-836C-06E565D39249");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "25", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            // Eleventh and last group, codes '26' and '27'.
            fdMaterialGuid = new Guid("97FE5785-EF52-41A8-9749-AE6113BF2A14");
            parentFolderGuid = new Guid("18C1F7A7-236E-4995-93C1-8378430372DD");

            documentGuid = new Guid("CD336E30-DF47-4205-8641-6E3A51E7A83A");
            folderGuid = new Guid("4F59608B-A32B-4959-A24A-01D8FA4CDE0D");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "26", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));

            documentGuid = new Guid("34870E92-7E8E-4FAA-A98F-4FA8F1CDDA6A");
            folderGuid = new Guid("5A68323B-1078-4363-B693-E242BFA436F8");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentGuid, "", "", "", "", (int)WPFolderNumbering.XXP, "Material-Entwurf", GlobalStrings.TXTDraftMaterial, false, true, false, fdMaterialGuid, false, string.Empty, false));
            // Last statement of Up. Nothing after it checks the inserted rows, so reaching the end
            // only means all 44 commands ran without throwing.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, "", (int)WPFolderNumbering.XXP, "27", false, true, false, false, parentFolderGuid, documentGuid, "Entwurf"));
        }
        /// <summary>
        /// This method is empty, so stepping the migration down leaves all 22 documents and 22
        /// folders in place. Running Up again afterwards would issue the same inserts with the same
        /// GUIDs.
        /// </summary>
        public override void Down()
        {
            //Unnötig da statische Werte in DB
        }
    }


}
