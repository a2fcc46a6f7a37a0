// Stand-in for the LightSpeed core's grant of its internal ORM members to Mindscape.LightSpeed.MetaData.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Mindscape.LightSpeed.MetaData")]
