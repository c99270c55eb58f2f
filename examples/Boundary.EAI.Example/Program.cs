using System;
using System.Windows.Forms;
using Boundary.EAI;

// Shows the scanner tool's parameter dialog as its host program does; the settings are kept in
// Config/Parameter.xml beside the program.
static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new FrmParameter());
    }
}
