/*
 * Wraps Json.NET with camelCase property names and indented output, ignoring reference loops. A
 * self-referencing object graph is written without the looping reference instead of throwing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LorsaFen.App.Helpers
{
	public static class JsonHelper
	{
		public static string Serialize(object value)
		{
			var settings = new JsonSerializerSettings()
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			};
			return JsonConvert.SerializeObject(value, Formatting.Indented, settings);
		}

		public static T Deserialize<T>(string value)
		{
			var settings = new JsonSerializerSettings()
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			};
			return JsonConvert.DeserializeObject<T>(value, settings);
		}
	}
}
