using System;

namespace GarlaLio
{
    /// <summary>
    /// The kind of database a transfer reads. The client kinds build on one another: each holds the
    /// flags of the kinds it refines, so HasFlag(Mand) is true for every client kind and
    /// HasFlag(MandServerTransfer) for MandTransfer, MandAccess, MandProtect and the synch kinds.
    /// The legacy and import kinds stand alone; their names are the database names.
    /// </summary>
    [Flags]
    public enum GarlaLioDbType
    {
        Undefined = 0,
        Mand = 1 << 0,
        MandClient = Mand | 1 << 1,
        MandServerTransfer = MandClient | 1 << 2,
        MandTransfer = MandServerTransfer | 1 << 3,
        MandAccess = MandServerTransfer | 1 << 4,
        MandProtect = MandServerTransfer | 1 << 5,
        ClientSynchSender = MandProtect | 1 << 6,
        ClientSynchReceiver = ClientSynchSender | 1 << 7,
        GarlaLioClientTemplate = 1 << 8,
        GarlaLioServerTemplate = 1 << 9,
        EmptyWp2011 = 1 << 10,
        POW2011 = 1 << 11,
        TelririxClient2011Backup = 1 << 12,
        TelririxClient2012 = 1 << 13,
        TelririxClient2012Backup = 1 << 14,
        Xml_Importe_IWP = 1 << 15,
        Xml_Importe_Performancekonto = 1 << 16,
        Xml_Importe_Vertragsgemeinschaft = 1 << 17,
        Xml_Importe_Dossier = 1 << 18,
    }
}
