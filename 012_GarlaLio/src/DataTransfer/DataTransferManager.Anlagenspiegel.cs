using System;
using System.Linq;
using log4net;
using GarlaLio.DataAccess;
using GarlaLio.Helpers.Query;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

namespace GarlaLio.DataTransfer
{
  public partial class DataTransferManager : DataTransferBase
  {
    public void TransferAnlagenspiegel(DbTransferInfo transfer)
    {
      // The fixed-asset statement of the other product (its Zahlenmodul/Wirtschaftsplan tables FIXASSET_STATEMENT,
      // ASSETS_SCHEDULE, FIXASSET_STATEMENT_LINES, SP_CONTAINER, with UpdateLinkedRecords and UpsertRecordId) has no
      // table in this schema, so there is nothing to link; the steps are in DataTransferManager.Uncalled.cs.
    }
  }
}
