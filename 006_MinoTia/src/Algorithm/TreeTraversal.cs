namespace MinoTia.Algorithm
{
	/// <summary>
	/// Valid tree traversal techniques.
	/// </summary>
	public enum TreeTraversal : int
	{
		/// <summary>
		/// Completely traverses each child node, from shallowest to deepest, before going to the next one.
		/// </summary>
		DepthFirst,

		/// <summary>
		/// Goes through all nodes of each layer before going deeper.
		/// </summary>
		BreadthFirst
	}
}
