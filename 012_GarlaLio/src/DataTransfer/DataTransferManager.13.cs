using System;
using System.Collections.Generic;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
    }
}
