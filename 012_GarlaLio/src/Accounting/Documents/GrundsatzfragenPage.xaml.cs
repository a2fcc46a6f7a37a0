/*
 * Holds the state of a partial WPF page derived from FirmaBasicPage: a class logger, two
 * shareholder sets with their page values and dates, a percentage, a label, a co-signer flag and
 * line-height choices.
 */
using log4net;
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.ObjectModel;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;
using Microsoft.Office.Interop.Outlook;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using SWF = System.Windows.Forms;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaktionslogik für GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {

        #region static Readonly Variables

        /// <summary>
        /// Shared by all instances and named after the declaring type found through reflection, so
        /// log entries carry this page's class name.
        /// </summary>
        private static readonly ILog Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region local Variables

        private string firstPageValue;
        private string secondPageValue;
        private ObservableCollection<ShareHolder> FirstShareHolders;
        /// <summary>
        /// Static readonly fixes the array reference for every page, but its elements can still be
        /// changed.
        /// </summary>
        private static readonly string[] InvolvedGroupNames;

        private static readonly string[] InvalidFileNameChars;

        private DateTime? SecondaryDate;
        private DateTime? PrimaryDate;
        /// <summary>
        /// Readonly, so it can be assigned only at its declaration or in a constructor.
        /// </summary>
        private readonly DateTime? fixedDate;
        private ObservableCollection<ShareHolder> SecondShareHolders;
        private double percentageValue;
        private string label;
        private bool HasCoSigner;

        #endregion

        #region public Variables

        /// <summary>
        /// Raises change notifications when items are added or removed.
        /// </summary>
        public ObservableCollection<ComboBoxItem> LineHeightOptions;

        private ComboBoxItem selectedLineHeight;

        #endregion

        private bool initialized;

        #region constructors


        #endregion
    }
}
