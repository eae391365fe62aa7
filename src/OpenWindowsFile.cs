/*
 * Shows a modal Windows Forms open-file dialog starting in the given special folder and returns
 * the chosen path, or an empty string on cancel. The image variant filters to bitmap, JPEG and PNG
 * files with an all-files fallback.
 */
using System;
using System.Windows.Forms;
using UnityEngine;

/// <summary>
/// Wrapper for basic Windows file dialog
/// </summary>
public class OpenWindowsFile : MonoBehaviour {

	public OpenWindowsFile() {

	}

	public static string OpenDialog(Environment.SpecialFolder path) {
		using OpenFileDialog ofd = new OpenFileDialog();
		ofd.InitialDirectory = Environment.GetFolderPath(path);
		if (ofd.ShowDialog() == DialogResult.OK) {
			return ofd.FileName;
		} else {
			return string.Empty;
		}
	}

	public static string OpenImageDialog(Environment.SpecialFolder path) {
		using OpenFileDialog ofd = new OpenFileDialog();
		ofd.Filter = "Image Files (BMP, JPG, PNG)|*.BMP;*.JPG;*.JPEG;*.PNG|All files (*.*)|*.*";
		ofd.InitialDirectory = Environment.GetFolderPath(path);
		if (ofd.ShowDialog() == DialogResult.OK) {
			return ofd.FileName;
		} else {
			return string.Empty;
		}
	}
}
