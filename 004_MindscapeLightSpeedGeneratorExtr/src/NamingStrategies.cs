using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Maps database names to entity and property names while a model is extracted.
    /// </summary>
    public interface IDesignTimeNamingStrategy
    {
        bool UseClrNamingConventions { get; }
        string GetEntityName(string tableName);
        string GetPropertyName(string tableName, string columnName);
    }

    /// <summary>
    /// Lets a naming strategy decide which table names are singularized.
    /// </summary>
    public interface IOverrideClrConventions
    {
        bool ShouldSingularize(string tableName);
    }

    public interface IEntityNameGenerator
    {
        string GenerateEntityName(string actualName);
    }

    /// <summary>
    /// Gives a model data type for a column the provider maps to Object, or null.
    /// </summary>
    public interface IDbDataTypeResolver
    {
        ModelDataType GetDataType(ColumnInfo columnInfo);
    }

    /// <summary>
    /// Keeps database names as they are and applies the CLR conventions to them.
    /// </summary>
    public class DefaultExtractionNamingStrategy : IDesignTimeNamingStrategy
    {
        public static readonly DefaultExtractionNamingStrategy Instance = new DefaultExtractionNamingStrategy();

        public bool UseClrNamingConventions
        {
            get { return true; }
        }

        public string GetEntityName(string tableName)
        {
            return tableName;
        }

        public string GetPropertyName(string tableName, string columnName)
        {
            return columnName;
        }
    }
}
