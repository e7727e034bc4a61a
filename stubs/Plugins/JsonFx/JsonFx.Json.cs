// Stand-in for JsonFx.Json (the JsonFx 1.4 serializer for Unity3D): the static JsonReader.Deserialize<T>
// and JsonWriter.Serialize that the packets call. The work is handed to Newtonsoft.Json, set up to keep
// JsonFx's wire form: enums as names, public read-write properties then public fields, dates as
// yyyy-MM-ddTHH:mm:ss[Z], members matched case-sensitively, untyped values as dictionaries and arrays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return default(T);
			return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonFxSettings.Settings);
		}
	}

	internal static class JsonFxSettings
	{
		internal static readonly MemberResolver Resolver = new MemberResolver();

		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = Resolver,
			Formatting = Formatting.None,
			DateParseHandling = DateParseHandling.None,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
			Converters = new List<JsonConverter> { new StringEnumConverter(), new DateConverter(), new UntypedConverter(), new ObjectReader() },
		};
	}

	// The members JsonFx reads and writes: public instance properties with a public getter and setter,
	// in reflection order (the type's own, then its base's), then public instance fields.
	internal class MemberResolver : DefaultContractResolver
	{
		public MemberResolver()
		{
			IgnoreShouldSerializeMembers = true;
			IgnoreIsSpecifiedMembers = true;
		}

		protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
		{
			List<JsonProperty> list = new List<JsonProperty>();
			HashSet<string> names = new HashSet<string>();
			foreach (PropertyInfo info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (info.GetIndexParameters().Length != 0 || info.GetGetMethod() == null || info.GetSetMethod() == null)
					continue;
				if (names.Add(info.Name))
					list.Add(CreateProperty(info, memberSerialization));
			}
			foreach (FieldInfo info in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (names.Add(info.Name))
					list.Add(CreateProperty(info, memberSerialization));
			}
			return list;
		}
	}

	// Reads an object member by member, matching names case-sensitively (Newtonsoft alone falls back to
	// any case); unknown names are skipped and a null into a value type gives its default.
	internal class ObjectReader : JsonConverter
	{
		public override bool CanWrite { get { return false; } }

		public override bool CanConvert(Type objectType)
		{
			if (objectType == typeof(object) || objectType.IsAbstract || objectType.IsInterface)
				return false;
			JsonObjectContract contract = JsonFxSettings.Resolver.ResolveContract(objectType) as JsonObjectContract;
			return contract != null && contract.DefaultCreator != null && contract.CreatorParameters.Count == 0;
		}

		public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;
			if (reader.TokenType != JsonToken.StartObject)
				throw new JsonSerializationException("Expected an object for " + objectType.Name + " at " + reader.Path);
			JsonObjectContract contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(objectType);
			object target = contract.DefaultCreator();
			while (reader.Read() && reader.TokenType != JsonToken.EndObject)
			{
				if (reader.TokenType == JsonToken.Comment)
					continue;
				string name = (string)reader.Value;
				reader.Read();
				JsonProperty property = contract.Properties.GetProperty(name, StringComparison.Ordinal);
				if (property == null || !property.Writable)
				{
					reader.Skip();
					continue;
				}
				object value;
				if (reader.TokenType == JsonToken.Null)
					value = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
				else
					value = serializer.Deserialize(reader, property.PropertyType);
				property.ValueProvider.SetValue(target, value);
			}
			return target;
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}

	// JsonFx's date form: local times are turned to UTC, then written to the second, with Z unless unspecified.
	internal class DateConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
		}

		public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return objectType == typeof(DateTime) ? (object)default(DateTime) : null;
			if (reader.Value is DateTime)
				return reader.Value;
			return DateTime.Parse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
		{
			DateTime date = (DateTime)value;
			if (date.Kind == DateTimeKind.Local)
				date = date.ToUniversalTime();
			writer.WriteValue(date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + (date.Kind == DateTimeKind.Utc ? "Z" : ""));
		}
	}

	// Untyped (object) values read as JsonFx gives them: objects as Dictionary<string, object>, arrays as an
	// array of the elements' common type (else object[]), integers as int, long or decimal, reals as double.
	internal class UntypedConverter : JsonConverter
	{
		public override bool CanWrite { get { return false; } }

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(object);
		}

		public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return ToUntyped(JToken.ReadFrom(reader));
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		static object ToUntyped(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
					dict[property.Name] = ToUntyped(property.Value);
				return dict;
			case JTokenType.Array:
				JArray array = (JArray)token;
				object[] items = new object[array.Count];
				Type common = null;
				for (int i = 0; i < items.Length; ++i)
				{
					items[i] = ToUntyped(array[i]);
					Type type = items[i] == null ? typeof(object) : items[i].GetType();
					common = (common == null || common == type) ? type : typeof(object);
				}
				if (common == null || common == typeof(object))
					return items;
				Array typed = Array.CreateInstance(common, items.Length);
				Array.Copy(items, typed, items.Length);
				return typed;
			case JTokenType.Integer:
				object number = ((JValue)token).Value;
				decimal big = number is System.Numerics.BigInteger ? (decimal)(System.Numerics.BigInteger)number : Convert.ToDecimal(number, CultureInfo.InvariantCulture);
				if (big >= int.MinValue && big <= int.MaxValue)
					return (int)big;
				if (big >= long.MinValue && big <= long.MaxValue)
					return (long)big;
				return big;
			case JTokenType.Float:
				return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return ((JValue)token).Value;
			}
		}
	}
}
