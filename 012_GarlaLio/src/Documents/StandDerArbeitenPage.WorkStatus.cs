using System;
using System.Collections.Generic;
using System.Windows.Media;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    public partial class StandDerArbeitenPage
    {
        /// <summary>
        /// No code shows what the right top section of this page holds; nothing is built there.
        /// </summary>
        private void InitRightTopSection()
        {
        }

        /// <summary>
        /// No code shows a closing step after the tree is built; it does nothing.
        /// </summary>
        private void UserControl_InitPage_End()
        {
        }

        /// <summary>
        /// The guest mode of the settings; nothing sets it, so it keeps its default (false).
        /// </summary>
        private static class WpSettings
        {
            internal static class Instance
            {
                internal static bool GuestMode => false;
            }
        }
    }

    /// <summary>
    /// The category names and the work-status rule of the work-status page exist nowhere in the
    /// code: none is invented here, each call throws.
    /// </summary>
    internal static class StandDerArbeitenExtensions
    {
        private static NotSupportedException NotInThisBuild(string name) =>
            new NotSupportedException(name + " is not part of this build");

        internal static string GetCategoryFullName(this MVVM.WpDocumentsTree tree, WpDocument document) =>
            throw NotInThisBuild("The document category name");

        internal static string GetStandDerArbeitenStatus(this WpDocument document, List<WpFormalfeld> formalfelder) =>
            throw NotInThisBuild("The work-status rule");

        internal static Brush GetStandDerArbeitenBrush(this WpDocument document, List<WpFormalfeld> formalfelder) =>
            throw NotInThisBuild("The work-status rule");
    }
}
