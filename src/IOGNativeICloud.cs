public interface IOGNativeICloud
{

  // This method is not implemented for Android. Will just return true.
  // This should be used AFTER the file has been saved on the device. Saving on
  // Device is not in the scope of this plugin. However, there are sample
  // codes showing this.
  // 
  // Return: a boolean - whether this is successful or not
  bool ExcludeFilePathFromICloudBackup(string filePath);
}
