using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.DataTransfer;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Attachments;
using GarlaLio.Models.Entities;
using log4net;
using ColumnValues = GarlaLio.Helpers.Query.ColumnValues;

namespace GarlaLio.Services.Attachments.Transfering
{
    public partial class AttachmentTransferingService : IAttachmentTransferingService
    {
    }
}
