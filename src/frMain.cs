/*
 * A window that shows the name of the picture it was given, writes a scaled-down copy beside it
 * and logs the copy's path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PictureSizer.Helpers;

namespace PictureSizer
{
	public class frMain : Form
	{
		public delegate void SetFileNameDelegate(string fileName);
		private Label m_File = new Label();

		public frMain()
		{
			Text = "PictuSizer";
			m_File.Dock = DockStyle.Fill;
			Controls.Add(m_File);
		}
		/// <summary>
		/// Saves a copy of the picture beside it, its longest side at most Helper.MaxSize.
		/// </summary>
		public void SetFileName(string fileName)
		{
			m_File.Text = fileName;
			using (Image image = Image.FromFile(fileName))
			{
				// The scale is capped at 1, so small pictures keep their size: with MaxSize 200,
				// 400x300 gives 0.5 and 200x150, while 150x100 gives 1 and stays 150x100.
				double scale = Math.Min(1.0, (double)Helper.MaxSize / Math.Max(image.Width, image.Height));
				int width = (int)Math.Round(image.Width * scale);
				int height = (int)Math.Round(image.Height * scale);
				// The name carries the final size, so resizing a copy again adds another suffix:
				// a_1x1.png becomes a_1x1_1x1.png.
				string target = Path.Combine(Path.GetDirectoryName(fileName),
					Path.GetFileNameWithoutExtension(fileName) + "_" + width + "x" + height + Path.GetExtension(fileName));
				using (Bitmap copy = new Bitmap(image, width, height))
					copy.Save(target, image.RawFormat);
				Logger.Write("Saved " + target);
			}
		}
	}
}
