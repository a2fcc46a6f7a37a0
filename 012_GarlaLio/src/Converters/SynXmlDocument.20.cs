using GarlaLio.Reports;


namespace GarlaLio.Converters {
    public partial class SynXmlDocument : BaseExport {
    }
}
