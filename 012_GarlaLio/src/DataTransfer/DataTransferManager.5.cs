using Holders;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using GarlaLio.DataAccess;
using GarlaLio.Extensions;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
    }
}
