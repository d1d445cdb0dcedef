/*
 * Reads and writes a single file at Personal/fenrilix/itsFolderName/itsFileName, creating the
 * folder if needed. On macOS the base is Personal/Documents when that folder exists. If the file
 * is absent there, a copy is taken from the same relative path directly under Personal.
 * itsFileAvailFlag gates all I/O, and every file call catches its exceptions: failed reads return
 * "" or null, and failed writes do nothing.
 */
using UnityEngine;
using System;
using System.IO;
using Environment = System.Environment;
using File = System.IO.File;
public class UserDataManager : MonoBehaviour {
    [SerializeField]
    private string itsFolderName;
    [SerializeField]
    private string itsFileName;
    private string itsFolderPath;
    private string itsFilePath;
    private bool itsFileAvailFlag;
    private void Awake() {
        string personalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        bool isMac = Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor;
        string basePath;
        if (isMac) {
            string documentsPath = Path.Combine(personalPath, "Documents");
            if (Directory.Exists(documentsPath)) {
                basePath = documentsPath;
            } else {
                basePath = personalPath;
            }
        } else {
            basePath = personalPath;
        }
        // For example, with the folder name "save" this is <base>/fenrilix/save.
        itsFolderPath = Path.Combine(Path.Combine(basePath, "fenrilix"), itsFolderName);
        if (!Directory.Exists(itsFolderPath)) {
            try {
                Directory.CreateDirectory(itsFolderPath);
            } catch (Exception) {
                // An empty folder path marks the folder as unusable. File I/O then stays off, and
                // SetFileName ignores later names.
                itsFolderPath = "";
            }
        }
        // The folder and the file name must both be set; otherwise itsFileAvailFlag keeps its
        // default false and every read or write is a no-op.
        if (itsFolderPath != "" && itsFileName != "") {
            itsFilePath = Path.Combine(itsFolderPath, itsFileName);
            itsFileAvailFlag = true;
            if (isMac) {
                if (!File.Exists(itsFilePath)) {
                    // The old location lacks the Documents segment. When Documents is missing,
                    // both paths are the same, so the Exists check fails and nothing is copied. A
                    // failed copy leaves the file absent.
                    string oldFilePath = Path.Combine(Path.Combine(Path.Combine(personalPath, "fenrilix"), itsFolderName), itsFileName);
                    if (File.Exists(oldFilePath)) {
                        try {
                            File.Copy(oldFilePath, itsFilePath);
                        } catch (Exception) {
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ignored while the folder is unusable. An empty name turns file I/O off.
    /// </summary>
    public void SetFileName(string theFileName) {
        if (itsFolderPath != "") {
            itsFileName = theFileName;
            if (itsFileName == "") {
                itsFilePath = "";
                itsFileAvailFlag = false;
            } else {
                itsFilePath = Path.Combine(itsFolderPath, itsFileName);
                itsFileAvailFlag = true;
            }
        }
    }
    /// <summary>
    /// Overwrites the whole file; the data is lost silently when I/O is off or the write fails.
    /// </summary>
    public void WriteString(string theData) {
        if (itsFileAvailFlag) {
            try {
                File.WriteAllText(itsFilePath, theData);
            } catch (Exception) {
            }
        }
    }
    /// <summary>
    /// Returns "" for a missing, unreadable or disabled file, so callers cannot tell these cases
    /// from an empty file.
    /// </summary>
    public string ReadString() {
        string result = "";
        if (itsFileAvailFlag) {
            try {
                result = File.ReadAllText(itsFilePath);
            } catch (Exception) {
            }
        }
        return result;
    }
    public void WriteBytes(byte[] theData) {
        if (itsFileAvailFlag) {
            try {
                File.WriteAllBytes(itsFilePath, theData);
            } catch (Exception) {
            }
        }
    }
    /// <summary>
    /// Returns null instead of an array when I/O is off or the read fails.
    /// </summary>
    public byte[] ReadBytes() {
        byte[] result = null;
        if (itsFileAvailFlag) {
            try {
                result = File.ReadAllBytes(itsFilePath);
            } catch (Exception) {
            }
        }
        return result;
    }
}
