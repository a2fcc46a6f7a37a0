/*
 * Defines fixed Guid values as static readonly fields, created once when the class is first used,
 * so that every caller compares against the same identifiers.
 */
using System;

namespace GarlaLio.AccountingImport
{
  public static class TreeRootId
  {
    public static readonly Guid BilanzAktivRootId = new Guid("751DD150-C64D-4b0e-8C87-26C0B40C0F56");
    public static readonly Guid BilanzPassivRootId = new Guid("B3F94A6B-B7A6-4BEE-A367-62CCCCDB6AD5");
    public static readonly Guid GuVRootId = new Guid("2C7086A6-D19E-4a4b-960F-E892918798DC");
    public static readonly Guid DebitorenRootId = new Guid("B63A803B-9EBA-49B2-AAAA-78FC9E1A6E57");
    public static readonly Guid KreditorenRootId = new Guid("8F956754-919A-4E65-95CD-F24A5B4558A1");
    public static readonly Guid NotAssignedRootId = new Guid("A55D9976-71F3-4E85-B98B-63D55A7A7FAF");
    public static readonly Guid DavonVermerkeRootId = new Guid("071DBDC1-AB0D-4BD9-BAED-8D712D7E9760");
    /// <summary>
    /// Built from a format string: the number 1 is padded to twelve digits, giving
    /// 00000000-0000-0000-0000-000000000001.
    /// </summary>
    public static readonly Guid VirtualSumId = new Guid(String.Format("00000000-0000-0000-0000-{0:000000000000}", 1));
  }
}
