/*
 * Mutable scene records: a scene may point to a parent scene, carry one image and hold a list of
 * nodes, and SceneImageInfo refers back to its scene through SceneId.
 */
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// An image linked to the scene.
	/// </summary>
	public class SceneImageInfo
	{
		public int SceneId { get; set; }

		public string ContentType { get; set; }

		public byte[] Image { get; set; }

		public string FileName { get; set; }

		public byte[] ConcurrencyToken { get; set; }
	}

	/// <summary>
	/// Information about a scene.
	/// </summary>
	public class SceneInfo
	{
		public int Id { get; set; }

		public int? ParentSceneId { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public string DivisionId { get; set; }

		public bool IsHome { get; set; }

		public SceneImageInfo SceneImage { get; set; }

		public bool HasInvisibleChilds { get; set; }

		public IList<SceneNodeInfo> SceneNodes { get; set; }

		/// <summary>
		/// Kept as raw bytes; nothing here interprets or compares it.
		/// </summary>
		public byte[] ConcurrencyToken { get; set; }
	}
}
