/*
 * Answers requests to exclude a file from iCloud backup; here every call returns false, in the
 * editor or not.
 */
using UnityEngine;

public class OGNativeICloud : Singleton<OGNativeICloud>, IOGNativeICloud
{
    public bool ExcludeFilePathFromICloudBackup(string filePath)
    {
        if (Application.isEditor)
            return false;

        return false;
    }
}
