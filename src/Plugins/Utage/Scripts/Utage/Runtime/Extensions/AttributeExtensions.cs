using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// InspectorのHelpBoxを表示する
	/// </summary>
	public class HelpBoxAttribute : PropertyAttribute
	{
		/// <summary>
		/// HelpBoxのタイプ
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// None is the first member, so an attribute whose MessageType is never set gets None.
			/// </summary>
			None,
			Info,
			Warning,
			Error,
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		public string Message
		{
			get { return this.message; } set { this.message = value; }
		}
		/// <summary>
		/// The public field and the property share one value. Either one can be set, for example as
		/// a named argument on the attribute.
		/// </summary>
		public string message;


		/// <summary>
		/// HelpBoxのタイプ取得
		/// </summary>
		public Type MessageType
		{
			get { return this.messageType; } set { this.messageType = value; }
		}
		public Type messageType;
	}

	/// <summary>
	/// Inspectorのボタンを表示する
	/// </summary>
	public class AddButtonAttribute : PropertyAttribute
	{
		/// <summary>
		/// ボタンのテキスト
		/// </summary>
		public string Text
		{
			get { return this.text; } set { this.text = value; }
		}
		public string text;

		/// <summary>
		/// ボタンを押したら実行される関数
		/// </summary>
		public string Function
		{
			get { return this.function; } set { this.function = value; }
		}
		/// <summary>
		/// Holds a method name as a plain string, so renaming that method does not update this
		/// value.
		/// </summary>
		public string function;
	}

	/// <summary>
	/// FieldかPropertyをInspectorのボタンにする (ボタンを押したら関数を実行する）
	/// </summary>
	public class ButtonAttribute : PropertyAttribute
	{
		/// <summary>
		/// ボタンのテキスト
		/// </summary>
		public string Text
		{
			get { return this.text; } set { this.text = value; }
		}
		public string text;

		/// <summary>
		/// ボタンを押したら実行される関数
		/// </summary>
		public string Function
		{
			get { return this.function; } set { this.function = value; }
		}
		public string function;
	}


	/// <summary>
	/// Inspectorの項目を非表示にするAttribute
	/// </summary>
	public class HideAttribute : PropertyAttribute
	{
		/// <summary>
		/// 非表示にするための有無を決める関数名
		/// </summary>
		public string Function
		{
			get { return this.function; }
			set { this.function = value; }
		}
		public string function;
	}


	/// <summary>
	/// 整数をPopupで選択できるようにする
	/// </summary>
	public class IntPopupAttribute : PropertyAttribute
	{
		/// <summary>
		/// Popupリスト
		/// </summary>
		public System.Collections.Generic.List<int> PopupList { get { return popupList; } }
		/// <summary>
		/// Starts as an empty list rather than null, so entries can be added without creating it
		/// first.
		/// </summary>
		public System.Collections.Generic.List<int> popupList = new System.Collections.Generic.List<int>();
	}

	/// <summary>
	/// Inspector上でMonobehaiviour(インターフェイス名を指定することも可能）を割り当てられるようにする
	/// </summary>
	public class InterfaceAttribute : PropertyAttribute
	{
		/// <summary>
		/// 割り当て可能な型、未指定の場合はすべて割り当て可
		/// </summary>
		public System.Type Type
		{
			get { return this.type; }
			set { this.type = value; }
		}
		public System.Type type;
	}

	/// <summary>
	/// 列挙型で表示する文字の制限を行う
	/// </summary>
	public class LimitEnumAttribute : PropertyAttribute
	{
		/// <summary>
		/// 表示する
		/// </summary>
		public string[] Args
		{
			get { return this.args; }
			set { this.args = value; }
		}
		public string[] args;
	}

	/// <summary>
	/// フィールド・プロパティのインスペクタでの最小値を指定する
	/// </summary>
	public class MinAttribute : PropertyAttribute
	{
		/// <summary>
		/// フィールド・プロパティの最小値
		/// </summary>
		public float Min { get { return min; } set { min = value; } }
		public float min;
	}

	/// <summary>
	/// インスペクタで指定する最小最大を指定するパラメータ型
	/// </summary>
	public class MinMax<T>
	{
		/// <summary>
		/// インスペクタで指定する最小値
		/// </summary>
		public T Min { get { return this.min; } set { this.min = value; } }
		[SerializeField]
		public T min;

		/// <summary>
		/// インスペクタで指定する最大値
		/// </summary>
		public T Max { get { return this.max; } set { this.max = value; } }
		[SerializeField]
		public T max;
	}

	/// <summary>
	/// float型のパラメータ
	/// </summary>
	[Serializable]
	public class MinMaxFloat : MinMax<float>
	{
		/// <summary>
		/// ランダム値
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float RandomRange()
		{
			// For floats, UnityEngine.Random.Range includes both ends. With min 1 and max 3, any
			// value from 1 to 3 inclusive can come back.
			return UnityEngine.Random.Range(min, max);
		}

		/// <summary>
		/// 範囲内にClampする
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float Clamp(float value)
		{
			// Returns min when value is below it and max when value is above it. For example, with
			// 0..10, a value of 12 gives 10.
			return Mathf.Clamp(value, min, max);
		}

		/// <summary>
		/// 範囲内に収まっているか
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsInnner(float v)
		{
			// Both bounds are inclusive. With Min 0 and Max 10, 10 is inside and 10.5 is not.
			return (Min <= v && v <= Max);
		}

		/// <summary>
		/// 上限を超えているか
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsOver(float v)
		{
			// Only the upper bound is checked, so a value below Min is not over.
			return (Max < v);
		}
	}

	/// <summary>
	/// int型のパラメータ
	/// </summary>
	[Serializable]
	public class MinMaxInt : MinMax<int>
	{
		/// <summary>
		/// ランダム値
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int RandomRange()
		{
			// For ints, UnityEngine.Random.Range excludes max. With min 1 and max 3 it returns
			// only 1 or 2, and when min equals max it returns min.
			return UnityEngine.Random.Range(min, max);
		}

		/// <summary>
		/// 範囲内にClampする
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Clamp(int value)
		{
			return Mathf.Clamp(value, min, max);
		}

		/// <summary>
		/// 範囲内に収まっているか
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsInnner(int v)
		{
			// Both bounds are inclusive. With Min 1 and Max 5, both 1 and 5 are inside.
			return (Min <= v && v <= Max);
		}

		/// <summary>
		/// 上限を超えているか
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsOver(int v)
		{
			// Only the upper bound is checked. With Max 5, 5 is not over and 6 is.
			return (Max < v);
		}
	}

	/// <summary>
	/// InspectorにMinMaxスライダ をつける (フィールドがVector2の時にのみ利用可）
	/// </summary>
	public class MinMaxAttribute : PropertyAttribute
	{
		/// <summary>
		/// スライダの最小値
		/// </summary>
		public float Min
		{
			get { return this.min; } set { this.min = value; }
		}
		public float min;


		/// <summary>
		/// スライダの最大値
		/// </summary>
		public float Max
		{
			get { return this.max; } set { this.max = value; }
		}
		public float max;


		/// <summary>
		/// 最小値が変化した時に呼び出すコールバック
		/// </summary>
		public string MinPropertyName
		{
			get { return this.minPropertyName; } set { this.minPropertyName = value; }
		}
		public string minPropertyName;

		/// <summary>
		/// 最大値が変化した時に呼び出すコールバック
		/// </summary>
		public string MaxPropertyName
		{
			get { return this.maxPropertyName; } set { this.maxPropertyName = value; }
		}
		public string maxPropertyName;


	}

	/// <summary>
	/// フィールド・プロパティをReadOnlyにする
	/// </summary>
	public class NotEditableAttribute : PropertyAttribute
	{
		/// <summary>
		/// 有効にするか番兵になるプロパティパス
		/// </summary>		
		public string EnablePropertyPath { get { return this.enablePropertyPath; } set { this.enablePropertyPath = value; } }
		public string enablePropertyPath;

		/// <summary>
		/// 有効にする番兵プロパティなのか
		/// </summary>		
		public bool IsEnableProperty { get { return this.isEnableProperty; } set { this.isEnableProperty = value; } }
		public bool isEnableProperty;

	}

	/// <summary>
	/// フィールド描画時のEditorGUIをオーバーライド
	/// </summary>
	public class OverridePropertyDrawAttribute : PropertyAttribute
	{
		/// <summary>
		/// 表示に使う関数名
		/// </summary>
		public string Function
		{
			get { return this.function; }
			set { this.function = value; }
		}
		/// <summary>
		/// Holds a method name as a string, so renaming that method leaves this value pointing at
		/// the old name.
		/// </summary>
		public string function;
	}

	/// <summary>
	/// InspectorにDialogを付け足す
	/// </summary>
	public class PathDialogAttribute : PropertyAttribute
	{
		/// <summary>
		/// フォルダか、ファイルかの設定
		/// </summary>
		public enum DialogType
		{
			/// <summary>
			/// Directory is the first member, so it is what Type holds when it is never set.
			/// </summary>
			Directory,	//ディレクトリ用のDialog
			File,   //ファイル用Dialog
		}

		public PathDialogAttribute.DialogType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}
		public PathDialogAttribute.DialogType type;

		/// <summary>
		/// ファイルのときの条件となる拡張子
		/// </summary>
		public string Extention
		{
			get { return this.extention; }
			set { this.extention = value; }
		}
		public string extention;

	}

	/// <summary>
	/// List<>のInspector表示を少し変える
	/// </summary>
	[Serializable]
	public class ReorderableList<T>
	{
		/// <summary>
		/// The List property returns this same instance, so changes made through either are seen by
		/// both. It starts empty rather than null.
		/// </summary>
		[SerializeField]
		public System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
		public System.Collections.Generic.List<T> List { get { return list; } }
	}

	/// <summary>
	/// 文字列をPopupで選択可能にするためのAttribute
	/// </summary>
	public class StringPopupAttribute : PropertyAttribute
	{
		/// <summary>
		/// Popupリスト
		/// </summary>
		public System.Collections.Generic.List<string> StringList { get { return stringList; } }
		/// <summary>
		/// Starts as an empty list rather than null, so entries can be added straight away.
		/// </summary>
		public System.Collections.Generic.List<string> stringList = new System.Collections.Generic.List<string>();
	}

	/// <summary>
	/// FieldかPropertyをInspectorのボタンで押して関数から文字列を取得する
	/// </summary>
	public class StringPopupFunctionAttribute : PropertyAttribute
	{
		/// <summary>
		/// ボタンを押したら実行される関数、ポップ
		/// </summary>
		public string Function
		{
			get { return this.function; } set { this.function = value; }
		}
		public string function;
	}


	/// <summary>
	/// 文字列をPopup選択用String配列のIndex指定で決める。
	/// </summary>
	public class StringPopupIndexedAttribute : PropertyAttribute
	{
		/// <summary>
		/// 文字列を格納して返す関数名
		/// </summary>
		public string Function
		{
			get { return this.function; }
			set { this.function = value; }
		}
		public string function;
	}

	/// <summary>
	/// 更新した時に実行する関数
	/// </summary>
	public class UpdateFunctionAttribute : PropertyAttribute
	{
		/// <summary>
		/// 更新した時に実行する関数名
		/// </summary>
		public string Function
		{
			get { return this.function; }
			set { this.function = value; }
		}
		/// <summary>
		/// Like the other Function members, this is a method name kept as a string and is not
		/// checked when compiling.
		/// </summary>
		public string function;
	}
}
