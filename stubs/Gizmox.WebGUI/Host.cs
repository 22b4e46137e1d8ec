// Stand-in for Visual WebGUI's host part (Visual WebGUI is served by no registry): the start
// program. It makes the site folder (the folder with web.config and bin/) an ASP.NET application,
// sets HttpContext.Current on the UI thread and runs the application's main form in a window.
//   mono <site>/bin/Gizmox.WebGUI.exe "VisualDB.MainForm, VisualDB" [site folder]
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using SWF = System.Windows.Forms;

namespace Gizmox.WebGUI
{
    public class Host : MarshalByRefObject
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Gizmox.WebGUI.exe \"<form type>, <assembly>\" [site folder]");
                return 2;
            }
            // by default the site is the folder that holds this program's bin/
            string site = args.Length > 1 ? args[1] : Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "..");
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Path.GetFullPath(site));
            string error = host.Run(args[0]);
            if (error == null)
                return 0;
            Console.Error.WriteLine(error);
            return 1;
        }

        /// <summary>Runs the form in a window on a UI thread of the site's application; returns
        /// the error text, or null.</summary>
        public string Run(string formType)
        {
            string error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
                    // as in Visual WebGUI, an error in an event handler is reported and the
                    // application goes on
                    SWF.Application.ThreadException += (s, e) => Forms.MessageBox.Show(e.Exception.Message, "Error", Forms.MessageBoxButtons.OK, Forms.MessageBoxIcon.Error);
                    SWF.Application.Run((SWF.Form)Activator.CreateInstance(Type.GetType(formType, true)));
                }
                catch (Exception ex)
                {
                    error = ex.ToString();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return error;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
