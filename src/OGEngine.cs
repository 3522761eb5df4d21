public class OGEngine : Singleton<OGEngine>
{
    public void InitPlugins() { }
    public void GameScene_GameStart() { }
    public void GameScene_OnGameEnd() { }
}
