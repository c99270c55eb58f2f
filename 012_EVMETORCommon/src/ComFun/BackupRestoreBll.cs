using System.Data;

namespace EVMETOR.Common.ComFun
{
    /// <summary>
    /// Thin pass-through over BackupRestoreDal; only KillDBConnect adds logic, turning each session
    /// row into its own statement.
    /// </summary>
    public class BackupRestoreBll
    {
        private BackupRestoreDal _dal = new BackupRestoreDal();
        public void BackupDataBase(string savePath, string sourceDB)
        {
            _dal.BackupDataBase(savePath, sourceDB);
        }

        public void RestoreDataBase(string srcPath, string name,string moveName)
        {
            _dal.RestoreDataBase(srcPath, name, moveName);
        }
        public void KillDBConnect(string dbName)
        {
            DataTable dt = _dal.GetConnectInfo(dbName);
            foreach (DataRow dr in dt.Rows)
            {
                // One "kill <spid>" per session row; an empty table issues nothing. The spid comes
                // from sysprocesses, not from caller text.
                // A session that has already ended or cannot be killed is skipped so the rest still close.
                try
                {
                    _dal.KillDBConnect("kill " + dr["spid"]);
                }
                catch
                {
                }
            }
        }
        public DataTable GetConnectInfo(string dbName)
        {
            DataTable dt = _dal.GetConnectInfo(dbName);
            return dt;
        }
        
        public void TestCon()
        {
            _dal.TestCon();
        }
    }
}
