using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.Serialization;
namespace DataModule
{
	/// <summary>
	/// Folder prefix inside Resources; loadAllData appends the table name without an extension.
	/// </summary>
	public static class JsonPath
	{
		public static string JSON_PATH = "Json/";
	}

	/// <summary>
	///BUFF表
	/// </summary>
	public class TableTestData : DataModuleBase
	{
		/// <summary>
		///ID
		/// </summary>
		public int ID;
		/// <summary>
		///效果code
		/// </summary>
		public string Buff;
		/// <summary>
		///种类
		/// </summary>
		public int Type;
		/// <summary>
		///参数1
		/// </summary>
		public float BuffParam1;
		/// <summary>
		///参数2
		/// </summary>
		public float BuffParam2;
		/// <summary>
		///参数3
		/// </summary>
		public float BuffParam3;
		/// <summary>
		///持续时间
		/// </summary>
		public float Duration;
		/// <summary>
		///0开局 1开怪 2回合开始 3回合结束 4开怪结束 5物理攻击  
		/// </summary>
		public int TriggerTime;
		/// <summary>
		///特效间隔
		/// </summary>
		public float EffectInterva;
		/// <summary>
		///攻击结束后减持续时间
		/// </summary>
		public List<int> RemoveTime;

		/// <summary>
		/// Cache filled once by loadAllData and shared by all callers.
		/// </summary>
		public static Dictionary<int, TableTestData> dic;


		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{

		}
		/// <summary>
		/// json由table表读取导出
		/// </summary>
		/// <returns></returns>
		public static Dictionary<int, TableTestData> loadAllData()
		{
			// Parses only on the first call; later calls return the same cached dictionary.
			if (dic == null)
			{
				string path = JsonPath.JSON_PATH + "TableTest";
				TextAsset textAsset = Resources.Load<TextAsset>(path);
				// JSON object keys become the int IDs, so the file must be an object keyed by
				// numeric ID.
				dic = JsonHelper.DeserializeFromJsonString<Dictionary<int, TableTestData>>(textAsset.text);
			}
			return dic;
		}
	}
}
