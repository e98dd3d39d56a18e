/*
 * Mutable node within a scene, tied to it by SceneId and to a module by ModuleId and ModuleNodeId,
 * with extra settings held as a JSON string.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Information about a scene node.
	/// </summary>
	public class SceneNodeInfo
	{
		public int Id { get; set; }

		public int SceneId { get; set; }

		public string ModuleNodeId { get; set; }

		public string ModuleId { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public string JsonProperties { get; set; }

		public byte[] ConcurrencyToken { get; set; }
	}
}
