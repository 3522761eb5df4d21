public class OGDatastore : Singleton<OGDatastore>
{
    public GameDb db = new GameDb();
    public T GetModel<T>() where T : class, new() { return new T(); }
    public void SaveDbToDisk() { }
    public void SaveModelToDisk<T>() { }
}
