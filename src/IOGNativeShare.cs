public interface IOGNativeShare
{
  // Android:
  // Takes no effect on Android as MediaStore.Images.Media.insertImage() ICS is bugged:
  // "can only work for content:// URIs, so it will result in a crash."

  void TakeScreenshot();
  /// <summary>
  /// This reuses the image from TakeScreenshot, so take a screenshot first; both have no effect on
  /// Android.
  /// </summary>
  void ShareWithLastScreenshot(string msg, string link);
  void TakeScreenshotAndShare(string msg, string link);
  void ShareCustomImage(string msg, string link, string photoFilename);
}
