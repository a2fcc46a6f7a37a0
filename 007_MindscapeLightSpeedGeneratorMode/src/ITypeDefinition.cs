namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// A named type definition that reports whether it is generic.
    /// </summary>
    public interface ITypeDefinition : INamed
{
        /// <summary>
        /// Gets a value indicating whether the current type parameter is a generic type.
        /// </summary>
        bool IsGenericType { get; }
    }
}
