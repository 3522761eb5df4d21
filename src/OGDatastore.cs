using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Save data: the GameDb and one model per type, each an XML file named after its type under
/// Application.persistentDataPath.
/// </summary>
public class OGDatastore : Singleton<OGDatastore>
{
    public GameDb db;

    Dictionary<Type, object> m_models = new Dictionary<Type, object>();

    void Awake()
    {
        db = Load<GameDb>() ?? new GameDb();
    }

    /// <summary>
    /// The model saved on disk, or a new one; the same instance on every call.
    /// </summary>
    public T GetModel<T>() where T : class, new()
    {
        object model;
        if (!m_models.TryGetValue(typeof(T), out model))
        {
            model = Load<T>() ?? new T();
            m_models[typeof(T)] = model;
        }
        return (T)model;
    }

    public void SaveDbToDisk()
    {
        Save(db);
    }

    public void SaveModelToDisk<T>() where T : class, new()
    {
        Save(GetModel<T>());
    }

    static string PathOf(Type type)
    {
        return Path.Combine(Application.persistentDataPath, type.Name + ".xml");
    }

    static T Load<T>() where T : class
    {
        string path = PathOf(typeof(T));
        if (!File.Exists(path))
        {
            return null;
        }
        using (FileStream stream = File.OpenRead(path))
        {
            return new XmlSerializer(typeof(T)).Deserialize(stream) as T;
        }
    }

    static void Save<T>(T model)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream stream = File.Create(PathOf(typeof(T))))
        {
            new XmlSerializer(typeof(T)).Serialize(stream, model);
        }
    }
}
