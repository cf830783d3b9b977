/*
 * Chooses how the program starts from the executable path and the command-line arguments. With
 * arguments, it hands them to a SingleInstanceHandler, whose ParamEvent either opens the main form
 * for a first instance or passes the file name to the form that is already running. Without
 * arguments, it opens the setup form. When the path lacks the expected text, it runs the installer
 * first. The main form is kept in a static field so that later events reach the same window.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace PictureSizer
{
    public class Executor
    {
		/// <summary>
		/// The event handler is attached in Main before Run, so any ParamEvent raised during Run
		/// reaches ParamEventHandlerFunction.
		/// </summary>
		private static SingleInstanceHandler m_Handler = new SingleInstanceHandler();
        /// <summary>
        /// Created lazily in showMain. The reuse branch of ParamEventHandlerFunction calls Invoke
        /// on it, so that branch depends on showMain having set it first.
        /// </summary>
        private static frMain m_form;

        static void showMain(ParamEventArgs event_args)
        {
            if (null == m_form)
                m_form = new frMain();
            m_form.Show();
            Logger.Write("Main app is running");

            // When setup is requested, the main form is hidden while the modal setup dialog runs
            // and shown again afterwards. The dialog result is only logged, so cancelling still
            // goes on to the main form.
            if (Helpers.Helper.ShowSetup)
            {
                m_form.Hide();
                using (frSetup setupForm = new frSetup())
                {
					Logger.Write("Setup screen is up");
                    if (setupForm.ShowDialog() == DialogResult.OK)
                    {
						Logger.Write("Setup screen set");
                    }
					Logger.Write("Setup screen disposed");

                }
                m_form.Show();
            }
            // strArgs[0] exists here because the only caller checks Length > 0. Application.Run
            // blocks until the main form closes.
            m_form.SetFileName(event_args.strArgs[0]);
            Application.Run(m_form);
        }
        static private void ParamEventHandlerFunction(object sender, ParamEventArgs event_args) 
    { 
        try
        {
            // An empty argument array is logged as an ApplicationException and otherwise ignored.
            if (event_args.strArgs.Length > 0)
            {
                if (event_args.bNewInstance)
                {
                    Logger.Write("The instance executed for the first time");
                    showMain(event_args);
                }
                else
                {
                    Logger.Write("Main application already exists. Reuse");
                    // Invoke marshals SetFileName onto the thread that owns the form and waits for
                    // it to finish.
                    m_form.Invoke(new frMain.SetFileNameDelegate(m_form.SetFileName), event_args.strArgs[0]);
                }
            }
            else
            {
                Logger.Write(new ApplicationException("Executed instance without arguments"));
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed rather than rethrown.
            Logger.Write(ex);
        }
    }
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The text must occur after the first character of the path. A result of -1 (absent)
            // or 0 falls through to runSetup.
            if (Application.ExecutablePath.IndexOf("PictuSizer") > 0)
            {   
                if (args.Length > 0)
                {
                    try
                    {
                        m_Handler.ParamEvent += new ParamEventHandler(ParamEventHandlerFunction);
                        m_Handler.Run(args);
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex);
                    }
                }
                else
                {
                    Application.Run(new frSetup());
                }
            }
            else
            {
				runSetup();
            }
        }
        private static void runSetup()
        {
            frInstall f = new frInstall();
            Application.Run(f);
            // Each Application.Run blocks until its form closes, so the setup form opens only
            // after the install form has closed with Installed set.
            if (f.Installed)
            {
                Application.Run(new frSetup());
            }
        }
        static private void f_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
