using Holders;
using LinqToDB;
using LinqToDB.Data;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
    }
}
