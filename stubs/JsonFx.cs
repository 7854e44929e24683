// Stand-in for the JsonFx reader bundled with a pathfinding plug-in: hands on to System.Text.Json,
// public fields included.
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };
		public static T Deserialize<T>(string value) { return JsonSerializer.Deserialize<T>(value, s_options); }
	}
}
