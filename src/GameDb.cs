public class GameDb
{
    public bool isVirginDb = true;
    public int dbDsVersion = 2;
    public int gameDbSchemaVersion;
    public bool soundEnabled = true;
    public bool musicEnabled = true;
    public int highscore, lastHighscore, secondLastHighscore, lastScore;
    public int totalCoinsEarned, totalCoinsSpent, lastCoinsEarned, lastCoinsSpent;
    public int lastCharacterIdSelected, tutorialCount, gameResultsCurrentCar, gameStyleBestScore;
    public bool[] gameCharUnlocked = new bool[21];
    public bool gameBgmEnable, gameSfxEnable;
    public int gameBestScore, gameCharChosen, gameCurrency;
    public int TotalCoins { get { return totalCoinsEarned - totalCoinsSpent; } }
    public void SetScore(int score) { }
}
