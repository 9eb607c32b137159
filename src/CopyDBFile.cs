/*
 * Sets up the game's SQLite database on a GameObject that persists across scenes. The bundled file
 * is read from StreamingAssets through WWW, which can read assets packed inside the app on
 * platforms where File cannot. If no copy exists in persistentDataPath yet, the bytes are written
 * there and that file is opened. Otherwise the bytes go to a Temp_ file and the existing
 * persistent file is opened, so its contents stay as they are. Progress is collected in log and
 * printed once at the end.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class CopyDBFile : MonoBehaviour {
    public SQLiteDB db;
    private string log;
    private string db_Name = "PNamNam.db";
    private IEnumerator Start() {
        Object.DontDestroyOnLoad(gameObject);
        db = new SQLiteDB();
        log = string.Empty;
        string dbfilename = db_Name;
        byte[] bytes = null;
        Debug.Log("UNITY_ANDROID");
        string dbpath = Application.streamingAssetsPath + "/" + dbfilename;
        log += "asset path is: " + dbpath;
        WWW www = new WWW(dbpath);
        // Yielding on the WWW suspends Start until the read finishes, so bytes is complete before
        // it is used.
        yield return www;
        bytes = www.bytes;
        if (bytes != null) {
            string filename = Application.persistentDataPath + "/" + db_Name;
            if (!File.Exists(filename)) {
                using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
                    fs.Write(bytes, 0, bytes.Length);
                    log += " Copy database from streaminAssets to persistentDataPath: " + filename;
                }
                db.Open(filename);
            } else {
                string tempFilename = Application.persistentDataPath + "/Temp_" + db_Name;
                using (FileStream fs = new FileStream(tempFilename, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                    fs.Write(bytes, 0, bytes.Length);
                    log += "\nCopy database from streaminAssets to persistentDataPath: " + tempFilename;
                    db.Open(filename);
                }
            }
        } else {
            log += "\n bytes null";
        }
        Debug.Log(log);
        yield return null;
    }
    private IEnumerator Download(WWW www) {
        yield return www;
    }
    private void Update() {
    }
    private void OnGUI() {
    }
}
