/// <summary>
/// The game's save data, written by OGDatastore. The game* fields are the v1 schema's, kept so
/// InitGameDb can patch an old save.
/// </summary>
public class GameDb
{
    public bool isVirginDb = true;
    public int dbDsVersion = 2;
    public int gameDbSchemaVersion;

    public bool soundEnabled = true;
    public bool musicEnabled = true;

    public int highscore;
    public int lastHighscore;
    public int secondLastHighscore;
    public int lastScore;

    public int totalCoinsEarned;
    public int totalCoinsSpent;
    public int lastCoinsEarned;
    public int lastCoinsSpent;

    public int lastCharacterIdSelected;
    public int tutorialCount;
    public int gameResultsCurrentCar;
    public int gameStyleBestScore;
    public bool[] gameCharUnlocked = new bool[21];

    // v1 schema
    public bool gameBgmEnable;
    public bool gameSfxEnable;
    public int gameBestScore;
    public int gameCharChosen;
    public int gameCurrency;

    public int TotalCoins
    {
        get
        {
            return totalCoinsEarned - totalCoinsSpent;
        }
    }

    public void SetScore(int score)
    {
        lastScore = score;
        secondLastHighscore = highscore;
        if (score > highscore)
        {
            highscore = score;
        }
        lastHighscore = highscore;
    }
}
