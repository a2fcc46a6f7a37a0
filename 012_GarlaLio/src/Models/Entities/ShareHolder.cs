/*
 * A bindable row model for one shareholder line. Position and Type produce the display texts (Name
 * and both tool tips) and decide whether the row may be deleted. Each settable property stores its
 * value and then raises PropertyChanged with its own name through FirePropertyChanged. The derived
 * texts are computed on every read.
 */
using System.ComponentModel;

using GarlaLio.Models;

namespace GarlaLio.Models.Entities;

/// <summary> Beinhaltet Struktur eines Gesellschafters. </summary>
public class ShareHolder : INotifyPropertyChanged
{

    #region fields

    private int _position;
    private int _type;
    private string _userdefinedName;
    private double? _percentage;

    #endregion

    #region constructors

    #endregion

    #region properties

    public int Position
    {
        get => _position;
        set
        {
            _position = value;
            FirePropertyChanged(nameof(Position));
        }
    }

    /// <summary> Eigen / Fremdkapital </summary>
    public int Type
    {
        get => _type;
        set
        {
            _type = value;
            FirePropertyChanged(nameof(Type));
        }
    }

    /// <summary>
    /// Type 1 yields the equity-capital text; every other value, including 0, yields the
    /// liable-capital text.
    /// </summary>
    private string Label
    {
        get
        {
            var result = Translations.LiableCapital;
            if (Type == 1)
                result = Translations.EquityCapital;
            return result;
        }
    }

    public string UserdefinedName
    {
        get => _userdefinedName;
        set
        {
            _userdefinedName = value;
            FirePropertyChanged(nameof(UserdefinedName));
        }
    }

    /// <summary>
    /// No separator is added: Type 1 with Position 2 gives "Eigenkapital2".
    /// </summary>
    public string Name => Label + Position.ToString();

    /// <summary>
    /// Position 0 and negative positions are not deletable.
    /// </summary>
    public bool IsDeletable => Position > 0;

    public string AddToolTip => Label + " " + Translations.Add;

    /// <summary>
    /// Yields null instead of a text when the row is not deletable.
    /// </summary>
    public string DeleteToolTip => IsDeletable ? Name + " " + Translations.Delete : null;

    public double? Percentage
    {
        get => _percentage;
        set
        {
            _percentage = value;
            FirePropertyChanged(nameof(Percentage));
        }
    }

    #endregion

    #region events

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region methodes

    private void FirePropertyChanged(string propertyName)
    {
        // The null check keeps setters from throwing when no handler is attached.
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    /// <summary> Texte der Gesellschafterzeilen. </summary>
    private static class Translations
    {
        internal static string LiableCapital => "Haftkapital";

        internal static string EquityCapital => "Eigenkapital";

        internal static string Add => "hinzufügen";

        internal static string Delete => "löschen";
    }
}
