using System;
using System.Windows.Forms;
using System.Reflection;

namespace WinAutomation.Actions.Runtime
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Embedded libraries are loaded into the domain before any type that needs them is
            // touched, so the resolve handler can later hand back these already-loaded assemblies.
            LoadAssembliesFromResources();
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormContainerOfExeJob(args));
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        { 
            // Only the simple name before the first comma is compared, so version, culture and key
            // token in the request are ignored.
            Int32 commaIndex = args.Name.IndexOf(",");
            String requestedName = commaIndex < 0 ? args.Name : args.Name.Substring(0, commaIndex);
            foreach (Assembly Assem in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (requestedName == Assem.GetName().Name)
                    return Assem;
            }
            // With no loaded assembly of that name, null lets resolution fail as usual.
            return null;
        }

        static void LoadAssembliesFromResources()
        {
            String[] libraries = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (String library in libraries)
            {
                try
                {
                    using (System.IO.Stream str = Assembly.GetExecutingAssembly().GetManifestResourceStream(library))
                    {
                        str.Position = 0;

                        byte[] bLibrary = new byte[str.Length];
                        str.Read(bLibrary, 0, bLibrary.Length);

                        // Resources that are not managed images throw BadImageFormatException and are
                        // skipped; any other exception ends Main.
                        Assembly.Load(bLibrary);                    
                    }
                }
                catch (BadImageFormatException)//skip unmanaged assemblies
                { }
            }
        }

    }
}
