using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Helpers for arrays and image files
/// </summary>
public static class Extensions {

	/// <summary>
	/// A new array of the first array's items then the second's
	/// </summary>
	public static T[] Concat<T>(this T[] first, T[] second) {
		T[] result = new T[first.Length + second.Length];
		first.CopyTo(result, 0);
		second.CopyTo(result, first.Length);
		return result;
	}

	/// <summary>
	/// The items from index to the end
	/// </summary>
	public static T[] Slice<T>(this T[] source, int index) {
		T[] result = new T[source.Length - index];
		Array.Copy(source, index, result, 0, result.Length);
		return result;
	}

	/// <summary>
	/// Texture loaded from the image file at path, or null when there is no file (dialog cancelled)
	/// </summary>
	public static Texture2D GetTextureFromFile(string path) {
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
		Texture2D tex = new Texture2D(1, 1);
		tex.LoadImage(File.ReadAllBytes(path));
		return tex;
	}
}
