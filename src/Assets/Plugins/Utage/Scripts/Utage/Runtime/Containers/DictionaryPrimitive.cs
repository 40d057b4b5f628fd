/*
 * Stores string-keyed bool, int, float, double and string values as lists of key-value entry
 * objects kept by the generic SerializableDictionaryBinaryIO base, so they can be serialized by
 * Unity and also saved to binary streams. Four entry classes here add a typed value field to the
 * base entry and extend its Read and Write by appending that value after the base's own data. Each
 * dictionary class wraps the base FindByKey and Add(entry) in typed helpers: Add overwrites in
 * place when the key is found and adds a new entry otherwise, while Get and TryGetValue read
 * through the same lookup.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Dictionayr（キーにstring、値にbool）
	/// </summary>
	[Serializable]
	public class DictionaryBool : SerializableDictionaryBinaryIO<DictionaryKeyValueBool>
	{
		/// <summary>
		/// 追加
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(string key, bool val)
		{
			// Lookup comes first so a key already present gets its value replaced instead of
			// gaining a second entry; e.g. Add("a", true) then Add("a", false) leaves a single
			// entry holding false.
			var v = FindByKey(key);
			if (v != null)
			{
				v.value = val;
			}
			else
			{
				Add(new DictionaryKeyValueBool(key, val));
			}
		}

		/// <summary>
		/// 取得
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Get(string key)
		{
			var val = FindByKey(key);
			// A missing key yields default, which is false here, so Get cannot tell an absent key
			// from one stored as false; TryGetValue is the way to tell them apart.
			return (val == null) ? default : val.value;
		}

		/// <summary>
		/// 取得、取得できなかったらfalseが返る
		/// </summary>
		/// <returns>取得できたらtrue</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetValue(string key, out bool val)
		{
			// One lookup serves both outputs: the out value is set on every path, to the stored
			// value or to default, and the return value reports whether an entry was found.
			var v = FindByKey(key);
			val = (v == null) ? default : v.value;
			return v != null;
		}
	}

	/// <summary>
	/// キーと値のペア(キー:string, 値:int)
	/// </summary>
	[Serializable]
	public class DictionaryKeyValueInt : SerializableDictionaryBinaryIOKeyValue
	{
		/// <summary>
		/// 値
		/// </summary>
		public int value;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueInt(string key, int value)
		{
			// Routes through Init so that construction and later reuse of an instance set key and
			// value by the same steps.
			Init(key, value);
		}

		/// <summary>
		/// Leaves key and value at their defaults until Init or Read fills them in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueInt() { }

		/// <summary>
		/// 初期化
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(string key, int value)
		{
			// The base Init(key) handles the key part; only the typed value is stored here.
			Init(key);
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Read(BinaryReader reader)
		{
			// Base data must be read before the value because Write emits it in the same order;
			// swapping the order in only one of the two would misalign every later field in the
			// stream.
			base.Read(reader);
			// Consumes four bytes, matching the Int32 written by Write.
			value = reader.ReadInt32();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(BinaryWriter writer)
		{
			base.Write(writer);
			writer.Write(value);
		}
	}

	/// <summary>
	/// Dictionayr（キーにstring、値にint）
	/// </summary>
	[Serializable]
	public class DictionaryInt : SerializableDictionaryBinaryIO<DictionaryKeyValueInt>
	{
		/// <summary>
		/// 追加
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(string key, int val)
		{
			// Same upsert as the bool dictionary: an existing entry is changed in place, so the
			// entry count only grows for a key not yet present.
			var v = FindByKey(key);
			if (v != null)
			{
				v.value = val;
			}
			else
			{
				Add(new DictionaryKeyValueInt(key, val));
			}
		}

		/// <summary>
		/// Int型取得
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Get(string key)
		{
			var val = FindByKey(key);
			// Returns 0 for a missing key, the same as a stored 0; e.g. Get("x") on an empty
			// dictionary gives 0.
			return (val == null) ? default : val.value;
		}

		/// <summary>
		/// 値をInt型で取得、取得できなかったらfalseが返る
		/// </summary>
		/// <returns>取得できたらtrue</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetValue(string key, out int val)
		{
			var v = FindByKey(key);
			val = (v == null) ? default : v.value;
			return v != null;
		}
	}

	/// <summary>
	/// キーと値のペア(キー:string, 値:float)
	/// </summary>
	[Serializable]
	public class DictionaryKeyValueFloat : SerializableDictionaryBinaryIOKeyValue
	{
		/// <summary>
		/// 値
		/// </summary>
		public float value;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueFloat(string key, float value)
		{
			Init(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueFloat() { }

		/// <summary>
		/// 初期化
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(string key, float value)
		{
			Init(key);
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Read(BinaryReader reader)
		{
			base.Read(reader);
			// ReadSingle consumes four bytes to match the float written by Write, taken after the
			// base data as in the int entry.
			value = reader.ReadSingle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(BinaryWriter writer)
		{
			base.Write(writer);
			writer.Write(value);
		}
	}

	/// <summary>
	/// Dictionayr（キーにstring、値にfloat）
	/// </summary>
	[Serializable]
	public class DictionaryFloat : SerializableDictionaryBinaryIO<DictionaryKeyValueFloat>
	{
		/// <summary>
		/// 追加
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(string key, float val)
		{
			var v = FindByKey(key);
			if (v != null)
			{
				v.value = val;
			}
			else
			{
				Add(new DictionaryKeyValueFloat(key, val));
			}
		}

		/// <summary>
		/// float型取得
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float Get(string key)
		{
			var val = FindByKey(key);
			// Missing keys give 0f, indistinguishable from a stored zero without TryGetValue.
			return (val == null) ? default : val.value;
		}

		/// <summary>
		/// 値をfloat型で取得、取得できなかったらfalseが返る
		/// </summary>
		/// <returns>取得できたらtrue</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetValue(string key, out float val)
		{
			var v = FindByKey(key);
			val = (v == null) ? default : v.value;
			return v != null;
		}
	}

	/// <summary>
	/// キーと値のペア(キー:string, 値:double)
	/// </summary>
	[Serializable]
	public class DictionaryKeyValueDouble : SerializableDictionaryBinaryIOKeyValue
	{
		/// <summary>
		/// 値
		/// </summary>
		public double value;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueDouble(string key, double value)
		{
			Init(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueDouble() { }

		/// <summary>
		/// 初期化
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(string key, double value)
		{
			Init(key);
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Read(BinaryReader reader)
		{
			base.Read(reader);
			// ReadDouble consumes eight bytes, the width of the double that Write appends.
			value = reader.ReadDouble();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(BinaryWriter writer)
		{
			base.Write(writer);
			writer.Write(value);
		}
	}

	/// <summary>
	/// Dictionayr（キーにstring、値にdouble）
	/// </summary>
	[Serializable]
	public class DictionaryDouble : SerializableDictionaryBinaryIO<DictionaryKeyValueDouble>
	{
		/// <summary>
		/// 追加
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(string key, double val)
		{
			var v = FindByKey(key);
			if (v != null)
			{
				v.value = val;
			}
			else
			{
				Add(new DictionaryKeyValueDouble(key, val));
			}
		}

		/// <summary>
		/// double型取得
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Get(string key)
		{
			var val = FindByKey(key);
			// Missing keys give 0.0, the same result as a stored zero.
			return (val == null) ? default : val.value;
		}

		/// <summary>
		/// 値をdouble型で取得、取得できなかったらfalseが返る
		/// </summary>
		/// <returns>取得できたらtrue</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetValue(string key, out double val)
		{
			var v = FindByKey(key);
			val = (v == null) ? default : v.value;
			return v != null;
		}
	}

	/// <summary>
	/// キーと値のペア(キー:string, 値:string)
	/// </summary>
	[Serializable]
	public class DictionaryKeyValueString : SerializableDictionaryBinaryIOKeyValue
	{
		/// <summary>
		/// 値
		/// </summary>
		public string value;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueString(string key, string value)
		{
			Init(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DictionaryKeyValueString() { }

		/// <summary>
		/// 初期化
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(string key, string value)
		{
			Init(key);
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Read(BinaryReader reader)
		{
			base.Read(reader);
			// ReadString reads a length prefix and then the characters, so this entry's size in
			// the stream depends on the text length.
			value = reader.ReadString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(BinaryWriter writer)
		{
			base.Write(writer);
			// BinaryWriter writes the string with a length prefix; it throws on a null string, so
			// a null value cannot be written.
			writer.Write(value);
		}
	}

	/// <summary>
	/// Dictionayr（キーにstring、値にstring）
	/// </summary>
	[Serializable]
	public class DictionaryString : SerializableDictionaryBinaryIO<DictionaryKeyValueString>
	{
		/// <summary>
		/// 追加
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(string key, string val)
		{
			var v = FindByKey(key);
			if (v != null)
			{
				v.value = val;
			}
			else
			{
				Add(new DictionaryKeyValueString(key, val));
			}
		}

		/// <summary>
		/// string型取得
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Get(string key)
		{
			var val = FindByKey(key);
			// For strings default is null, so a missing key returns null, exactly as a stored null
			// does.
			return (val == null) ? default : val.value;
		}

		/// <summary>
		/// 値を文字列で取得、文字列で取得できなかったらfalseが返る
		/// </summary>
		/// <returns>取得できたらtrue</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetValue(string key, out string val)
		{
			var v = FindByKey(key);
			// Here the out value is null when no entry is found; the boolean result is what
			// separates that from a stored null.
			val = (v == null) ? default : v.value;
			return v != null;
		}
	}

}
