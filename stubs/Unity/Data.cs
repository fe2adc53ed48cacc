// Stand-in for Unity's PlayerPrefs (kept in PlayerPrefs.json in the working folder), JsonUtility (by
// Unity's rules), the serialization attributes, and the NaughtyAttributes inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName;
		public string menuName;
	}

	public static class PlayerPrefs
	{
		const string Path = "PlayerPrefs.json";

		static Dictionary<string, int> Load() => File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path)) : new Dictionary<string, int>();

		/// <summary> 0 when the key is not stored. </summary>
		public static int GetInt(string key) => Load().GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			File.WriteAllText(Path, JsonSerializer.Serialize(prefs));
		}

		public static void DeleteAll() => File.Delete(Path);
	}

	/// <summary>
	/// Public and [SerializeField] fields by their exact names. A nested class is filled only when it is
	/// [Serializable], and then, like an array, it is never null.
	/// </summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });

		public static T FromJson<T>(string json) => (T)Fill(typeof(T), JsonNode.Parse(json) as JsonObject);

		static bool Nested(Type type) => type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute));

		static object Fill(Type type, JsonObject json)
		{
			object obj = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
			{
				JsonNode node = json?[field.Name];
				Type fieldType = field.FieldType;
				if (fieldType.IsArray)
				{
					JsonArray items = node as JsonArray ?? new JsonArray();
					Type element = fieldType.GetElementType();
					Array array = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++)
					{
						array.SetValue(Nested(element) ? Fill(element, items[i] as JsonObject) : items[i].Deserialize(element), i);
					}
					field.SetValue(obj, array);
				}
				else if (Nested(fieldType))
				{
					field.SetValue(obj, Fill(fieldType, node as JsonObject));
				}
				else if (node is JsonValue value)
				{
					field.SetValue(obj, value.Deserialize(fieldType));
				}
			}
			return obj;
		}
	}
}

namespace NaughtyAttributes
{
	public enum EColor
	{
		Red,
		Pink,
		Orange,
		Yellow,
		Green,
		Blue,
		Indigo,
		Violet
	}

	public sealed class HorizontalLineAttribute : Attribute
	{
		public HorizontalLineAttribute(EColor color)
		{
		}
	}

	public sealed class FoldoutAttribute : Attribute
	{
		public FoldoutAttribute(string name)
		{
		}
	}

	public sealed class BoxGroupAttribute : Attribute
	{
		public BoxGroupAttribute(string name)
		{
		}
	}

	public sealed class ButtonAttribute : Attribute
	{
	}
}
