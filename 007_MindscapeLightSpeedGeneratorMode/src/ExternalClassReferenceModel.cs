namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents a model element from an external context. This can be used to 
	/// declare a relationship of a system or nullable type.
	/// </summary>
	public class ExternalClassReferenceModel: ITypeDefinition, INamed
	{
		public ExternalClassReferenceModel(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public bool IsGenericType
		{
			get; set;
		}

		private readonly string _name;
	}
}
