using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataBackup.Services
{
    /// <summary>
    /// Saves the open year-end of a client to a .zap archive and loads one back.
    /// </summary>
    public interface IDataBackupManager
    {
        void ShowSaveDb(Jahresabschluss jahresabschluss, Action cancel, Action closing);

        void ShowLoadDb(Action closing);
    }
}
