/// <summary>
/// Upgrade check contract, meant to run when the app resumes.
/// </summary>
public interface IOGUpgrade
{
  void CheckUpgradeAtAppResume();
  bool LogEnabled { get; set; }
}
