/*
 * Saves a form's bounds and window state under a path in the current user's registry hive when the
 * form closes, and applies them again when it loads.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Keeps a form's size, place and window state in the user's registry between runs.
	/// </summary>
	public class PersistWindowState
	{
		private readonly Form _form;
		private readonly string _registryPath;

		public PersistWindowState(Form form, string registryPath)
		{
			_form = form;
			_registryPath = registryPath;
			_form.Load += delegate { Restore(); };
			_form.FormClosing += delegate { Save(); };
		}

		private void Restore()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_registryPath))
			{
				// On the first run the key does not exist yet, so the form keeps its designed
				// bounds.
				if (key == null)
					return;
				_form.SetBounds((int)key.GetValue("Left", _form.Left), (int)key.GetValue("Top", _form.Top),
					(int)key.GetValue("Width", _form.Width), (int)key.GetValue("Height", _form.Height));
				_form.WindowState = (FormWindowState)(int)key.GetValue("WindowState", (int)_form.WindowState);
			}
		}

		private void Save()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryPath))
			{
				// Bounds are saved only in the normal state, so a maximized form still restores to
				// its last normal size.
				if (_form.WindowState == FormWindowState.Normal)
				{
					key.SetValue("Left", _form.Left);
					key.SetValue("Top", _form.Top);
					key.SetValue("Width", _form.Width);
					key.SetValue("Height", _form.Height);
				}
				// A minimized state is stored as normal, so the form never reopens minimized.
				key.SetValue("WindowState", (int)(_form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : _form.WindowState));
			}
		}
	}
}
