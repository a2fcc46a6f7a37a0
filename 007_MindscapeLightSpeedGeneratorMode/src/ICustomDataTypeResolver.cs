/*
 * Resolves a model data type to its CLR type and database type name.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public interface ICustomDataTypeResolver
    {
        ClrCustomDataType GetClrType(ModelDataType dataType);
        string GetDatabaseType(ModelDataType dataType);
    }
}
