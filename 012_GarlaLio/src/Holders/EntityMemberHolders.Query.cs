using System;
using System.Collections.Generic;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// Query values: a column reference by name, or a literal value.
    /// </summary>
    internal sealed class DbValueFactory
    {
        internal static IValue Create(string columnName) { return new DbValue(columnName); }
    }

    internal sealed class VarValueFactory
    {
        internal static IValue Create(object value) { return new VarValue(value); }
    }

    /// <summary>
    /// Stands for "no query value yet"; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class NoQueryValue
    {
        internal static readonly IValue QueryValue;
    }
}
