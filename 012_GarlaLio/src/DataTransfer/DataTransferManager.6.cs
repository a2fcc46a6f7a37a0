using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Holders;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Extensions;
using GarlaLio.Helpers.Query;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
    }
}
