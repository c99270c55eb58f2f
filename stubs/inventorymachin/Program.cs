// Stand-in for the stock-taking scanner's own tool inventorymachin.exe / inventorymachin_ph.exe (ships with
// the SX3700 and SX3700+ devices, not in the repo), which GarriVio's 下传资料 (FrmMain.btnDowndata_Click)
// starts beside the program with the argument "-setup-<edition>-sx3700-s:<server>&d:<database>&u:<user>
// &w:<password>&p:<port>&b:<warehouse>-<file>[-<price grant>]". No device is here: the window shows the
// settings it was given (the password left out) and stays open until closed, as the device tool does.
using System;
using System.Text;
using System.Windows.Forms;

static class InventoryMachin
{
    [STAThread]
    static int Main(string[] args)
    {
        string a = string.Join(" ", args);
        string[] parts = a.Split(new[] { '-' }, 5, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 4 || parts[0] != "setup")
        {
            Console.Error.WriteLine("usage: inventorymachin -setup-<edition>-<model>-s:<server>&d:<db>&u:<user>&w:<pwd>&p:<port>&b:<warehouse>-<file>[-<grant>]");
            return 2;
        }
        StringBuilder text = new StringBuilder();
        text.AppendLine("edition: " + parts[1]).AppendLine("model: " + parts[2]);
        foreach (string kv in parts[3].Split('&'))
        {
            int i = kv.IndexOf(':');
            string key = i < 0 ? kv : kv.Substring(0, i);
            if (key != "w") text.AppendLine(key + ": " + (i < 0 ? "" : kv.Substring(i + 1)));
        }
        // The file path itself holds no '-', the price grant follows the last one.
        if (parts.Length > 4)
        {
            int g = parts[4].LastIndexOf('-');
            text.AppendLine("file: " + (g < 0 ? parts[4] : parts[4].Substring(0, g)));
            if (g >= 0) text.AppendLine("price grant: " + parts[4].Substring(g + 1));
        }
        Console.Write(text.ToString());
        Form form = new Form { Text = "inventorymachin (" + parts[2] + ")", Width = 420, Height = 300 };
        form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = text.ToString() });
        Application.Run(form);
        return 0;
    }
}
