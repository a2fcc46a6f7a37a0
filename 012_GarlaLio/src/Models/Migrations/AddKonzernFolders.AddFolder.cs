/*
 * Helper for the AddKonzernFolders migration that builds a folder value with
 * DbFolder.CreateNewWpFileVO and stores it through db.AddFolder, so callers pass only the settings
 * that differ from the defaults.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    public partial class AddKonzernFolders : Migration
    {
        void AddFolder(WpSoftDatabase db, Guid id, string name, int parentId, string label, 
            bool isArchived = false, bool preventDelete = false, bool preventRename = false, 
            bool preventMove = false, Guid? WpPresetCategory = null, Guid? ownerUserId = null, string description = null)
        {
            // Flags default to false and category, owner and description to null, and each one is
            // passed on by name.
            int folderIndex = db.AddFolder(DbFolder.CreateNewWpFileVO(id, name, parentId, label, 
                isArchived: isArchived, preventDelete: preventDelete, preventMove: preventMove, 
                preventRename: preventRename, wpPresetCategoryId: WpPresetCategory, 
                ownerUserId: ownerUserId, description: description));
        }
    }
}
