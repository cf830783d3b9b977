/*
 * Shows a one-button dialog. Clicking the button copies the running executable into a per-user
 * application-data folder and registers a per-user Explorer verb for image files that runs that
 * copy on the clicked file. Installed tells the caller whether the click completed before the form
 * closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PictureSizer
{
	public class frInstall : Form
	{
		private string m_Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PictuSizer");

		public bool Installed { get; private set; }

		public frInstall()
		{
			Text = "Install PictuSizer";
			Label label = new Label();
			label.Text = "Install into " + m_Folder;
			label.SetBounds(10, 10, 370, 40);
			Button install = new Button();
			install.Text = "Install";
			install.SetBounds(150, 60, 80, 25);
			install.Click += new EventHandler(install_Click);
			AcceptButton = install;
			Controls.AddRange(new Control[] { label, install });
		}
		private void install_Click(object sender, EventArgs e)
		{
			// CreateDirectory does nothing when the folder already exists, so installing twice is
			// fine.
			Directory.CreateDirectory(m_Folder);
			string exe = Path.Combine(m_Folder, Path.GetFileName(Application.ExecutablePath));
			// Overwrite is true, so installing again replaces an existing copy.
			File.Copy(Application.ExecutablePath, exe, true);
			// Explorer puts this verb on the context menu of pictures.
			string verb = @"HKEY_CURRENT_USER\Software\Classes\SystemFileAssociations\image\shell\PictuSizer";
			Registry.SetValue(verb, "", "Resize with PictuSizer");
			// Both the program path and %1 are quoted, so a path with spaces arrives as one
			// argument; Explorer puts the clicked file in place of %1.
			Registry.SetValue(verb + @"\command", "", "\"" + exe + "\" \"%1\"");
			// Set only after the copy and both registry writes succeed; an exception before this
			// leaves Installed false.
			Installed = true;
			Logger.Write("Installed " + exe);
			Close();
		}
	}
}
