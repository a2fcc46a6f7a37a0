using System;
using System.Globalization;

namespace Mindscape.LightSpeed.Migrations
{
  /// <summary>
  /// Represents the "version" of a database that exists for a set of migrations, or has been upgraded for a set
  /// of migrations.
  /// </summary>
  /// <remarks>
  /// LightSpeed automatically maintains the version of a database.<br />
  /// Note that there will be a slight update in the speed of initialization of LightSpeed on a database that has been
  /// upgraded. You can control is there is a version table by choosing whether or not to generate a version table
  /// when using the MyGeneration generator for LightSpeed: 
  /// <code>local.DatabaseVersionTable = true | false</code>.
  /// </remarks>
  public struct MigrationVersion : IComparable<MigrationVersion>
  {
    /// <summary>
    /// The default date of the start of migrations - the minimum migration version.
    /// </summary>
    public static readonly MigrationVersion DefaultStart = new MigrationVersion(new DateTime(1800, 1, 1, 0, 0, 0));
    /// <summary>
    /// Uses the DateTime ticks only; Kind is ignored by all the comparison operators and by Equals.
    /// </summary>
    private readonly DateTime _value;

    internal MigrationVersion(DateTime value)
    {
      _value = value;
    }

    /// <summary>
    /// DefaultStart itself is not valid; a version must be strictly later than it.
    /// </summary>
    internal bool IsValidVersion
    {
      get
      {
        return this > DefaultStart;
      }
    }

    /// <summary>
    /// Takes the current UTC time, so two calls within one unit of the migration format can give
    /// versions that are equal once formatted.
    /// </summary>
    internal static MigrationVersion GetNext()
    {
      return new MigrationVersion(DateTime.UtcNow);
    }

    /// <summary>
    /// Returns a <see cref="String"/> that represents the current MigrationVersion.
    /// </summary>
    /// <returns>A <see cref="String"/> that represents the current MigrationVersion.</returns>
    public override string ToString()
    {
      // Invariant culture keeps the stored text the same on every machine locale, so FromString
      // can read it back. Any precision finer than the format is lost when written.
      return _value.ToString(Constants.MigrationDateFormat, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts the given string into a migration version.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A migration version.</returns>
    public static MigrationVersion FromString(string value)
    {
      DateTime date = DateTime.ParseExact(value, Constants.MigrationDateFormat, CultureInfo.InvariantCulture);
      return new MigrationVersion(date);
    }

    /// <summary>
    /// Tries the convert the given string into a migration version.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A migration version or null if the provided value does not represent a valid MigrationVersion.</returns>
    public static MigrationVersion? TryFromString(string value)
    {
      DateTime date;
      // Uses DateTimeStyles.None, so leading or trailing whitespace makes the parse fail and the
      // method returns null.
      if (DateTime.TryParseExact(value, Constants.MigrationDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
      {
        return new MigrationVersion(date);
      }

      return null;
    }

    /// <summary>
    /// Determines whether the specified <see cref="MigrationVersion"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="MigrationVersion"/> to compare with this instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="MigrationVersion"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return obj is MigrationVersion && ((MigrationVersion)obj)._value == _value;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      return _value.GetHashCode();
    }

    /// <summary>
    /// Gets the immediately before the current version.
    /// </summary>
    /// <returns>A migration version representing a migration immediately before this one.</returns>
    /// <remarks>
    /// The actual version returned may not actually represent a migration.
    /// </remarks>
    internal MigrationVersion GetImmediatelyBefore()
    {
      // Steps back exactly one second, for example 12:00:05 becomes 12:00:04.
      return new MigrationVersion(_value.AddSeconds(-1));
    }

    /// <summary>
    /// Determines whether <paramref name="first"/> is less than <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first.</param>
    /// <param name="second">The second.</param>
    /// <returns>
    /// 	<c>true</c> if <paramref name="first"/> is less than <paramref name="second"/>.
    /// </returns>
    public static bool operator <(MigrationVersion first, MigrationVersion second)
    {
      return first._value < second._value;
    }

    /// <summary>
    /// Determines whether <paramref name="first"/> is greater than <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first.</param>
    /// <param name="second">The second.</param>
    /// <returns>
    /// 	<c>true</c> if <paramref name="first"/> is greater than <paramref name="second"/>.
    /// </returns>
    public static bool operator >(MigrationVersion first, MigrationVersion second)
    {
      return first._value > second._value;
    }

    /// <summary>
    /// Determines whether <paramref name="first"/> is less than or equal to <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first.</param>
    /// <param name="second">The second.</param>
    /// <returns>
    /// 	<c>true</c> if <paramref name="first"/> is less than or equal to <paramref name="second"/>.
    /// </returns>
    public static bool operator <=(MigrationVersion first, MigrationVersion second)
    {
      return first._value < second._value || first._value == second._value;
    }

    /// <summary>
    /// Determines whether <paramref name="first"/> is greater than or equal to <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first.</param>
    /// <param name="second">The second.</param>
    /// <returns>
    /// 	<c>true</c> if <paramref name="first"/> is greater than or equal to <paramref name="second"/>.
    /// </returns>
    public static bool operator >=(MigrationVersion first, MigrationVersion second)
    {
      return first._value > second._value || first._value == second._value;
    }

    /// <summary>
    /// Determines whether the specified <paramref name="first"/> represents the same migration version as
    /// the <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first value.</param>
    /// <param name="second">The second value.</param>
    /// <returns>
    /// <c>true</c> if <paramref name="first"/> represents the same value as <paramref name="second"/>.
    /// </returns>
    public static bool operator ==(MigrationVersion first, MigrationVersion second)
    {
      return first._value == second._value;
    }

    /// <summary>
    /// Determines whether the specified <paramref name="first"/> does not represent the same migration version as
    /// the <paramref name="second"/>.
    /// </summary>
    /// <param name="first">The first value.</param>
    /// <param name="second">The second value.</param>
    /// <returns>
    /// <c>true</c> if <paramref name="first"/> does not represent the same value as <paramref name="second"/>.
    /// </returns>
    public static bool operator !=(MigrationVersion first, MigrationVersion second)
    {
      return first._value != second._value;
    }

    /// <summary>
    /// Compares the current instance with another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>
    /// A value that indicates the relative order of the objects being compared. The return value has these meanings:
    /// Value Meaning Less than zero This instance is less than <paramref name="other"/>. Zero This instance is equal to <paramref name="other"/>. Greater than zero This instance is greater than <paramref name="other"/>.
    /// </returns>
    public int CompareTo(MigrationVersion other)
    {
      // Gives -1, 0 or 1. Sub-millisecond differences are kept in TotalMilliseconds, so CompareTo
      // returns zero only when == is true.
      return Math.Sign((_value - other._value).TotalMilliseconds);
    }
  }
}
