using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
namespace GarlaLio.DataTransfer
{
	public partial class DataTransferManager : DataTransferBase
	{
		// TransferRecords (the scheme items of the other product's fixed-asset statement, which only
		// TransferAnlagenspiegel called) is in DataTransferManager.Uncalled.cs.
	}
}
