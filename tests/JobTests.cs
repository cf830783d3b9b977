/*
 * xUnit tests that run one at a time against the real per-user registry, temp folder, log file and
 * loopback ports, since they share all of these. They cover the setup dialog, resizing,
 * installing, a later run handing its files to the first, and the web-service client against the
 * stub.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PictureSizer;
using PictureSizer.Helpers;
using PictureSizer.net.obvirex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	[Theory]
	[InlineData(false, 800)]
	[InlineData(true, 300)]
	public void SetupStoresOnlyWhatOkConfirms(bool pressOk, int maxSize)
	{
		// Reset the shared settings first, because registry values persist between tests and runs.
		Helper.MaxSize = 800;
		Helper.ShowSetup = true;
		using (frSetup form = new frSetup())
		{
			form.Show();
			// Controls are found by type because frSetup keeps them private; the form has exactly
			// one of each.
			form.Controls.OfType<NumericUpDown>().Single().Value = 300;
			form.Controls.OfType<CheckBox>().Single().Checked = false;
			// Without OK, disposing the form closes it unsaved, so the reset values 800 and true
			// must remain.
			if (pressOk)
				((Button)form.AcceptButton).PerformClick();
		}
		Assert.Equal(maxSize, Helper.MaxSize);
		Assert.Equal(!pressOk, Helper.ShowSetup);
	}

	[Theory]
	[InlineData(400, 300, "_200x150.png")]
	[InlineData(150, 100, "_150x100.png")]
	public void ResizeKeepsProportionsAndNeverEnlarges(int width, int height, string suffix)
	{
		// A new GUID name keeps this run's copy apart from files left by earlier runs.
		Helper.MaxSize = 200;
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
		using (Bitmap picture = new Bitmap(width, height))
			picture.Save(file);
		new frMain().SetFileName(file);
		using (Image copy = Image.FromFile(file.Replace(".png", suffix)))
			Assert.Equal(suffix, "_" + copy.Width + "x" + copy.Height + ".png");
		// The log accumulates across runs, so only containment is checked.
		Assert.Contains("Saved " + file.Replace(".png", suffix), File.ReadAllText(Logger.FileName));
	}

	[Fact]
	public void InstallCopiesTheProgramAndAddsTheMenu()
	{
		string exe = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
			"PictuSizer", Path.GetFileName(Application.ExecutablePath));
		string menu = @"Software\Classes\SystemFileAssociations\image\shell\PictuSizer";
		// Start clean; with false, DeleteSubKeyTree does not throw when the key is absent.
		File.Delete(exe);
		Registry.CurrentUser.DeleteSubKeyTree(menu, false);
		using (frInstall form = new frInstall())
		{
			form.Show();
			((Button)form.AcceptButton).PerformClick();
			Assert.True(form.Installed);
		}
		Assert.True(File.Exists(exe));
		Assert.Equal("\"" + exe + "\" \"%1\"", Registry.CurrentUser.OpenSubKey(menu + @"\command").GetValue(""));
	}

	[Fact]
	public void LaterRunHandsItsFileToTheFirst()
	{
		Helper.ShowSetup = false;
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png"), copy = file.Replace(".png", "_1x1.png");
		using (Bitmap picture = new Bitmap(1, 1))
			picture.Save(file);
		SingleInstanceHandler first = new SingleInstanceHandler();
		// The handler is bound by name to Executor's static ParamEventHandlerFunction.
		first.ParamEvent += (ParamEventHandler)Delegate.CreateDelegate(typeof(ParamEventHandler), typeof(Executor), "ParamEventHandlerFunction");
		Thread thread = new Thread(() => first.Run(new string[] { file }));
		thread.Start();
		// Waits up to five seconds for the first run's resize; by then its port is bound, so the
		// second run below sends instead of becoming first.
		SpinWait.SpinUntil(() => File.Exists(copy), 5000);
		// Sends both paths, joined by newlines, and returns; the expected result is the copy of
		// the copy, file_1x1_1x1.png.
		new SingleInstanceHandler().Run(new string[] { copy, file });
		bool resized = SpinWait.SpinUntil(() => File.Exists(copy.Replace(".png", "_1x1.png")), 5000);
		// Close runs through Invoke on the thread that owns the form; ending the first run's event
		// lets its finally stop the listener, and Join waits for Run to return.
		Form form = Application.OpenForms[0];
		form.Invoke(new MethodInvoker(form.Close));
		thread.Join();
		Assert.True(resized);
	}

	[Fact]
	public void ValidateReturnsTheLatestReleaseOfTheAskedProduct()
	{
		// Releases are given oldest first, so PictuSizer should come back as 1.2, ignoring Other's
		// 1.3.
		new Stubs.ValidationService(Release("PictuSizer", 1), Release("Other", 3), Release("PictuSizer", 2));
		SharpServices services = new SharpServices();
		services.Url = Stubs.ValidationService.Url;
		// The synchronous call and the Begin/End pair must give the same answer.
		foreach (SoftwareVersion latest in new SoftwareVersion[] {
			services.Validate("PictuSizer"), services.EndValidate(services.BeginValidate("PictuSizer", null, null)) })
		{
			Assert.Equal("PictuSizer", latest.Name);
			Assert.Equal(new int[] { 1, 2 }, latest.Version);
			Assert.Equal("http://127.0.0.1/2", latest.DownloadURL);
		}
	}

	/// <summary>
	/// The download URL ends in the minor number, so it shows which release came back.
	/// </summary>
	private static SoftwareVersion Release(string name, int minor)
	{
		return new SoftwareVersion { Name = name, Version = new int[] { 1, minor }, DownloadURL = "http://127.0.0.1/" + minor };
	}
}
