/*
 * Application-wide enums for license kind and database variant; WpSoftDbType pins each member to a
 * fixed integer, with Undefined as 0.
 */
using System.Windows;
using Mindscape.LightSpeed;
using System;
using GarlaLio.Models;
using System.Data.SqlServerCe;

namespace GarlaLio
{
    public enum LicenseType { Single, Concurrent }
    public enum WpSoftDbType { Undefined = 0, WpSoft3 = 1, WpSoft4 = 2, WpSoft5 = 3, WpSoft6 = 4, WpSoft7 = 5, WpSoft4Additional = 6, WithoutJournalEntries = 7 }
}
