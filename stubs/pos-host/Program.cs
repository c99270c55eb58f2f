// Stand-in for the POS program JalviNo.CalteNo.Pos.exe, which is not in the repo. The updater (018)
// reads its version from the file's Comments (the assembly description, a yyyyMMdd date), stops
// the running "JalviNo.CalteNo.Pos" process and starts the exe again after an upgrade. This one
// carries the updater's initial version and exits at once.
using System.Reflection;

[assembly: AssemblyDescription("20180707")]

namespace JalviNo.CalteNo.Pos
{
    static class Program
    {
        static void Main()
        {
        }
    }
}
