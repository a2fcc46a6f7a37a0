#region

using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

#endregion

// ReSharper disable MemberHidesStaticFromOuterClass

// ReSharper disable BuiltInTypeReferenceStyle

// ReSharper disable PossibleInvalidOperationException

// ReSharper disable PossibleMultipleEnumeration

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        #region Private Methods

        #endregion
    }
}
