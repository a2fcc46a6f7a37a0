/*
 * Builds a fixed set of shared cell styles as static readonly fields. The base styles are built
 * argument by argument, and they differ only in text alignment, left indent, bold weight and
 * whether the cell is editable. Every base style wraps text, uses Regular borders and normal font
 * style, stays visible, and passes null for value, cellType and background. The edge variants
 * below them each pass one base style plus a BrimeZoCellBorderType, with flags ORed together where
 * a cell needs several edges. Static fields initialize in the order they appear, so every base
 * field and indent constant must stay above the fields that read it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;


namespace MinoTia
{
    /// <summary>
    /// Static catalogue of shared BrimeZoCellStyle instances. Every field is static readonly, so
    /// each style is one shared object that all cells using it point at; if BrimeZoCellStyle has
    /// settable members, changing one affects every cell using that field.
    /// </summary>
    public partial class BrimeZoCellStyles
    {
        #region Access routines and variables

        // standard margin to indent text (left)
        public static readonly double IndentSize = 1.5 / 3.0;
        /// <summary>
        /// Both indents are left-only margins. IndentSize evaluates to 0.5 and DoubleIndentSize to
        /// 1.0, so the double indent is exactly twice the single one. They sit above every style on
        /// purpose: a style that read one of them before its initializer ran would get 0.0 and show
        /// no indent.
        /// </summary>
        public static readonly double DoubleIndentSize = 3.0 / 3.0;

        // The most basic of styles
        public static readonly BrimeZoCellStyle ReadonlyLeftText 
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment:TextAlignment.Left,
                textWrap:TextWrapping.Wrap,
                fontWeight:FontWeights.Normal,
                fontStyle:FontStyles.Normal,
                isReadOnly:true,
                value:null,
                cellType:null,
                margin:null,
                background:null,
                visibility:Visibility.Visible);

        /// <summary>
        /// Identical to ReadonlyLeftText except for the margin, which is Thickness(0.5, 0, 0, 0).
        /// Only the left side is indented; top, right and bottom stay 0.0.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyLeftTextIdented
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Left,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: new Thickness(IndentSize, 0.0, 0.0, 0.0),
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Left margin of DoubleIndentSize (1.0), twice the single indent. Every other argument
        /// matches ReadonlyLeftText, so the two indented styles and the plain one line up apart
        /// from the indent.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyLeftTextDoubleIdented
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Left,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: new Thickness(DoubleIndentSize, 0.0, 0.0, 0.0),
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Same arguments as ReadonlyLeftText except TextAlignment.Center. The margin stays null,
        /// so centering is not offset by an indent.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyCenterText
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Center,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Right-aligned counterpart of ReadonlyLeftText with no margin.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyRightText
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Passes exactly the same arguments as ReadonlyRightText but is still a separate object.
        /// Cells given this field and cells given ReadonlyRightText therefore never share an
        /// instance, even though they start with equal settings.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyNumber
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Built with the same arguments as ReadonlyNumber, and ReadonlyNumberBottomSum below
        /// matches them too. These constructor calls alone set no difference between plain, top-sum
        /// and bottom-sum numbers; only the field a cell is given tells them apart.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyNumberTopSum
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Same arguments as ReadonlyNumber and ReadonlyNumberTopSum, held as its own instance.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyNumberBottomSum
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// FontWeights.Bold is the only argument that separates this from ReadonlyNumber. It is the
        /// single base style in this file that is not normal weight.
        /// </summary>
        public static readonly BrimeZoCellStyle ReadonlyNumberFinalSum
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Bold,
                fontStyle: FontStyles.Normal,
                isReadOnly: true,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);


        /// <summary>
        /// Mirrors ReadonlyNumber in every argument except isReadOnly, which is false here. It is
        /// the first style in this file that allows editing.
        /// </summary>
        public static readonly BrimeZoCellStyle EditableNumber
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Right,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: false,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Editable twin of ReadonlyLeftText: the same alignment, wrapping and null margin, with
        /// isReadOnly set to false.
        /// </summary>
        public static readonly BrimeZoCellStyle EditableLeftText
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Left,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: false,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Editable twin of ReadonlyLeftTextIdented, using the same Thickness(0.5, 0, 0, 0) left
        /// margin.
        /// </summary>
        public static readonly BrimeZoCellStyle EditableLeftTextIdented
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Left,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: false,
                value: null,
                cellType: null,
                margin: new Thickness(IndentSize, 0.0, 0.0, 0.0),
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Editable twin of ReadonlyCenterText. None of the edge regions below declares a variant
        /// of this style.
        /// </summary>
        public static readonly BrimeZoCellStyle EditableCenterText
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Center,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: false,
                value: null,
                cellType: null,
                margin: null,
                background: null,
                visibility: Visibility.Visible);

        /// <summary>
        /// Editable twin of ReadonlyLeftTextDoubleIdented, with the 1.0 left margin.
        /// </summary>
        public static readonly BrimeZoCellStyle EditableLeftTextDoubleIdented
            = new BrimeZoCellStyle(
                borderType: BrimeZoCellBorderType.Regular,
                textAlignment: TextAlignment.Left,
                textWrap: TextWrapping.Wrap,
                fontWeight: FontWeights.Normal,
                fontStyle: FontStyles.Normal,
                isReadOnly: false,
                value: null,
                cellType: null,
                margin: new Thickness(DoubleIndentSize, 0.0, 0.0, 0.0),
                background: null,
                visibility: Visibility.Visible);

        #endregion

        #region LR - with left edge notation

        /// <summary>
        /// Each edge variant calls the two-argument constructor with a base style and a new
        /// borderType. The base field must already hold its object when this line runs. If this
        /// line moved above ReadonlyLeftText, the base argument would still be null when the
        /// constructor ran. The language sets no initialization order across partial files, so a
        /// variant and its base belong in the same file.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyLeftText = new BrimeZoCellStyle(
            ReadonlyLeftText, 
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left edge on the single-indented read-only text; the 0.5 left margin comes from the base
        /// argument.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyLeftTextIdented = new BrimeZoCellStyle(
            ReadonlyLeftTextIdented,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left edge on the double-indented read-only text, with the base's 1.0 margin.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyLeftTextDoubleIdented = new BrimeZoCellStyle(
            ReadonlyLeftTextDoubleIdented,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left-edge form of ReadonlyCenterText.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyCenterText = new BrimeZoCellStyle(
            ReadonlyCenterText,
            borderType: BrimeZoCellBorderType.HasLeftEdge);


        /// <summary>
        /// Left-edge form of ReadonlyRightText.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyRightText = new BrimeZoCellStyle(
            ReadonlyRightText,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left-edge number. Its base has the same arguments as ReadonlyRightText, but it is built
        /// from the ReadonlyNumber field.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyNumber = new BrimeZoCellStyle(
            ReadonlyNumber,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Built from ReadonlyNumberTopSum, so any later difference between the sum bases carries
        /// through to this variant.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyNumberTopSum = new BrimeZoCellStyle(
            ReadonlyNumberTopSum,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left-edge form of ReadonlyNumberBottomSum.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyNumberBottomSum = new BrimeZoCellStyle(
            ReadonlyNumberBottomSum,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left-edge form of the bold final-sum style.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_ReadonlyNumberFinalSum = new BrimeZoCellStyle(
            ReadonlyNumberFinalSum,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// The editable left-edge styles cover only the three left-text bases. EditableNumber and
        /// EditableCenterText have no left-edge form.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_EditableLeftText = new BrimeZoCellStyle(
            EditableLeftText,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left edge on the editable single-indented text.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_EditableLeftTextIdented = new BrimeZoCellStyle(
            EditableLeftTextIdented,
            borderType: BrimeZoCellBorderType.HasLeftEdge);

        /// <summary>
        /// Left edge on the editable double-indented text.
        /// </summary>
        public static readonly BrimeZoCellStyle LR_EditableLeftTextDoubleIdented = new BrimeZoCellStyle(
            EditableLeftTextDoubleIdented,
            borderType: BrimeZoCellBorderType.HasLeftEdge);


        #endregion

        #region R - right edge notation only

        /// <summary>
        /// Right-edge variants replace Regular with HasRightEdge as their only flag. EditableNumber
        /// gets a right-edge form here, unlike in the left-edge region above.
        /// </summary>
        public static readonly BrimeZoCellStyle R_EditableNumber = new BrimeZoCellStyle(
            EditableNumber,
            borderType: BrimeZoCellBorderType.HasRightEdge);


        /// <summary>
        /// Right-edge read-only left text; the same base as LR_ReadonlyLeftText, with the other
        /// side edged.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyLeftText = new BrimeZoCellStyle(
            ReadonlyLeftText,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right edge with the 0.5 left indent kept from the base.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyLeftTextIdented = new BrimeZoCellStyle(
            ReadonlyLeftTextIdented,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right edge with the 1.0 left indent kept from the base.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyLeftTextDoubleIdented = new BrimeZoCellStyle(
            ReadonlyLeftTextDoubleIdented,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of ReadonlyCenterText.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyCenterText = new BrimeZoCellStyle(
            ReadonlyCenterText,
            borderType: BrimeZoCellBorderType.HasRightEdge);


        /// <summary>
        /// Right-edge form of ReadonlyRightText.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyRightText = new BrimeZoCellStyle(
            ReadonlyRightText,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of ReadonlyNumber.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyNumber = new BrimeZoCellStyle(
            ReadonlyNumber,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of ReadonlyNumberTopSum.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyNumberTopSum = new BrimeZoCellStyle(
            ReadonlyNumberTopSum,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of ReadonlyNumberBottomSum.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyNumberBottomSum = new BrimeZoCellStyle(
            ReadonlyNumberBottomSum,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of the bold final-sum style.
        /// </summary>
        public static readonly BrimeZoCellStyle R_ReadonlyNumberFinalSum = new BrimeZoCellStyle(
            ReadonlyNumberFinalSum,
            borderType: BrimeZoCellBorderType.HasRightEdge);


        /// <summary>
        /// Right-edge form of EditableLeftText.
        /// </summary>
        public static readonly BrimeZoCellStyle R_EditableLeftText = new BrimeZoCellStyle(
            EditableLeftText,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of the editable single-indented text.
        /// </summary>
        public static readonly BrimeZoCellStyle R_EditableLeftTextIdented = new BrimeZoCellStyle(
            EditableLeftTextIdented,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        /// <summary>
        /// Right-edge form of the editable double-indented text.
        /// </summary>
        public static readonly BrimeZoCellStyle R_EditableLeftTextDoubleIdented = new BrimeZoCellStyle(
            EditableLeftTextDoubleIdented,
            borderType: BrimeZoCellBorderType.HasRightEdge);

        #endregion

        #region T - top edge notation

        /// <summary>
        /// The only style here with HasTopEdge as its sole flag, and it is built from
        /// ReadonlyLeftText.
        /// </summary>
        public static readonly BrimeZoCellStyle T_ReadonlyLeftText = new BrimeZoCellStyle(
            ReadonlyLeftText,
            borderType: BrimeZoCellBorderType.HasTopEdge);

        #endregion

        #region RT

        /// <summary>
        /// Border types are combined with a bitwise OR, so BrimeZoCellBorderType is used as a set
        /// of flags. A new member needs a value that does not share bits with the others, or
        /// combinations like this one could not be told apart.
        /// </summary>
        public static readonly BrimeZoCellStyle RT_ReadonlyLeftText = new BrimeZoCellStyle(
            ReadonlyLeftText,
            borderType: BrimeZoCellBorderType.HasRightEdge | BrimeZoCellBorderType.HasTopEdge);




        /// <summary>
        /// Right and top flags on the number base. It differs from RT_ReadonlyLeftText only through
        /// the base it passes.
        /// </summary>
        public static readonly BrimeZoCellStyle RT_ReadonlyNumber = new BrimeZoCellStyle(
            ReadonlyNumber,
            borderType: BrimeZoCellBorderType.HasRightEdge | BrimeZoCellBorderType.HasTopEdge);


        #endregion

        #region RLT

        /// <summary>
        /// ORs right, left and top together, the most edge flags on any style in this file. It
        /// still builds on ReadonlyNumber, so alignment and weight come from that base.
        /// </summary>
        public static readonly BrimeZoCellStyle RLT_ReadonlyNumber = new BrimeZoCellStyle(
            ReadonlyNumber,
            borderType: BrimeZoCellBorderType.HasRightEdge | BrimeZoCellBorderType.HasLeftEdge | BrimeZoCellBorderType.HasTopEdge);


        #endregion
    }
}
