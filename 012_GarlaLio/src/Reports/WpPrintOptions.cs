using GarlaLio.Documents;

namespace GarlaLio.Reports
{
    /// <summary>
    /// 打印选项配置
    /// </summary>
    public class WpPrintOptions
    {
        /// <summary>
        /// 初始化一个WpPrintOptions类的新实例
        /// </summary>
        public WpPrintOptions()
        {
            // New options start in portrait and not as a draft; duplex and the other flags keep
            // their type defaults.
            this.Orientation = PageOrientation.Portrait;
            this.IsDraft = false;
        }

        private PageOrientation orientation;
        /// <summary>
        /// 打印方向
        /// </summary>
        public PageOrientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        /// <summary>
        /// Only content wider than the paper is meant to be scaled; height is not covered by this
        /// flag.
        /// </summary>
        private bool shrinkToFitX;
        /// <summary>
        /// 是否把宽度大于纸张的打印内容缩放至纸张大小
        /// </summary>
        public bool ShrinkToFitX
        {
            get { return shrinkToFitX; }
            set { shrinkToFitX = value; }
        }

        /// <summary>
        /// Left unset, this holds the zero value of Duplex rather than a named printer choice, so
        /// callers should set it before passing it to a printer.
        /// </summary>
        private System.Drawing.Printing.Duplex duplex;
        /// <summary>
        /// 双面打印选项
        /// </summary>
        public System.Drawing.Printing.Duplex Duplex
        {
            get { return duplex; }
            set { duplex = value; }
        }

        /// <summary>
        /// No margin is set by the constructor, so this stays null until assigned and callers must
        /// allow for that.
        /// </summary>
        private WpPrintMargin margin;
        /// <summary>
        /// 打印边距
        /// </summary>
        public WpPrintMargin Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        /// <summary>
        /// Margins are applied only when this is set (the versioned landscape pages set it).
        /// </summary>
        public bool SetMargins { get; set; }

        /// <summary>
        /// Whether the page may be printed (the order-planning tab switches it on; nothing reads it).
        /// </summary>
        public bool IsPrintEnabled { get; set; }

        /// <summary>
        /// Zoom factor of the rendered page.
        /// </summary>
        public float Scale { get; set; }

        private bool isDefaultPrinter;
        /// <summary>
        /// 是否设置为默认打印机
        /// </summary>
        public bool IsDefaultPrinter
        {
            get { return isDefaultPrinter; }
            set { isDefaultPrinter = value; }
        }

        private bool isDraft;
        /// <summary>
        /// 是否打印为草稿
        /// </summary>
        public bool IsDraft
        {
            get { return isDraft; }
            set { isDraft = value; }
        }

        private bool printAttachments;
        /// <summary>
        /// 是否打印附件
        /// </summary>
        public bool PrintAttachments
        {
            get { return printAttachments; }
            set { printAttachments = value; }
        }

    }
}
