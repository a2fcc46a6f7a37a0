/*
 * Plain field holder: two Guid identifiers, an optional date, a name, a flag.
 */
using System;

namespace GarlaLio.DataBackup;

public class BackupJap
{
	public Guid JapId;
	public Guid MandantId;
	public DateTime? StichTag;
	public string MandantName;
	public bool IsKonzern;
}
