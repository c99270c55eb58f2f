using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using FaceRecognition;
using FaceRecognition.Model;

// Runs the face add-on as its host (the till) does: the host hands over its settings, then opens
// the face dialog (or, with the argument "setting", the settings dialog).
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var cfg = ConfigurationManager.AppSettings;
        FaceMarager.LoadSettingHandler = keys => new SettingData
        {
            SystemSettingData = keys.SystemSettingDataKey.Where(k => cfg[k] != null).ToDictionary(k => k, k => cfg[k]),
            BranchSettingData = keys.BranchSettingDataKey.Where(k => cfg[k] != null).ToDictionary(k => k, k => cfg[k]),
        };
        FaceMarager.SaveBranchSettingHandler = values => { Console.WriteLine(string.Join(", ", values)); return true; };
        FaceMarager.LoadSetting();
        var screen = new ParentCtrlInfo { Size = Screen.PrimaryScreen.Bounds.Size };
        if (args.Length > 0 && args[0] == "setting")
            FaceMarager.OpenSetting(screen);
        else
            Console.WriteLine("picked: " + FaceMarager.SelectFaceData(screen)?.FaceID);
    }
}
