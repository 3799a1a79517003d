using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// What Unity's scene loader does to a script's serialized fields: none is left null. A string
/// left unset loads as "", an array or list as an empty one, a plain [Serializable] class (and each
/// element of such an array) as a new instance, filled the same way. Engine objects stay unset
/// (null), as do fields of a type that holds itself (Unity stops there too).
/// </summary>
public static class SceneValues {
	public static void Fill(object target) {
		Fill(target, new List<Type> { target.GetType() });
	}

	static void Fill(object target, List<Type> path) {
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly) continue;
			object value = field.GetValue(target);
			object filled = Filled(field.FieldType, value, path);
			if (filled != value || field.FieldType.IsValueType && filled != null) field.SetValue(target, filled);
		}
	}

	// The value as loaded: value itself, filled in, or a new one where it was null.
	static object Filled(Type type, object value, List<Type> path) {
		if (type == typeof(string)) return value ?? "";
		if (type.IsArray) {
			Type element = type.GetElementType();
			Array array = (Array)value ?? Array.CreateInstance(element, 0);
			if (Plain(element) && !Holds(path, element)) {
				for (int i = 0; i < array.Length; i++) array.SetValue(Filled(element, array.GetValue(i), path), i);
			}
			return array;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
			IList list = (IList)value ?? (IList)Activator.CreateInstance(type);
			Type element = type.GetGenericArguments()[0];
			if (Plain(element) && !Holds(path, element)) {
				for (int i = 0; i < list.Count; i++) list[i] = Filled(element, list[i], path);
			}
			return list;
		}
		if (!Plain(type) || Holds(path, type)) return value;
		if (value == null) value = Activator.CreateInstance(type, true);
		path.Add(type);
		Fill(value, path);
		path.RemoveAt(path.Count - 1);
		return value;
	}

	// Whether a type on the path is (or derives from) type, so that filling it would go round.
	static bool Holds(List<Type> path, Type type) {
		return path.Exists(t => type.IsAssignableFrom(t));
	}

	// A [Serializable] class or struct of the game or of NGUI (not the engine's own types).
	static bool Plain(Type type) {
		if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsPrimitive || type.IsEnum || type.IsAbstract || type.IsGenericType) return false;
		if (type.Namespace != null && type.Namespace.StartsWith("UnityEngine")) return false;
		if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return false;
		if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null && !type.IsValueType) return false;
		return type.Assembly != typeof(object).Assembly;
	}
}
