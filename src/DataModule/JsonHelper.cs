using Newtonsoft.Json;

namespace DataModule
{
	/// <summary>
	/// Json解析
	/// </summary>
	public static class JsonHelper
	{
		/// <summary>
		/// 把json字符串解析成T (Newtonsoft.Json)
		/// </summary>
		public static T DeserializeFromJsonString<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
