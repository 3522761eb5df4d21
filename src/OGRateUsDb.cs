/// <summary>
/// OGRateUs's saved state: whether the player chose to rate, and how many feedback prompts were shown.
/// </summary>
public class OGRateUsDb
{
    public bool isRated;
    public int numOfFeedbackPrompt;
}
