/*
 * Saves and loads one object with BinaryFormatter in a file under Application.persistentDataPath.
 * Init must set the path before Write or Read is called. Write replaces the whole file, and Read
 * returns an untyped object that callers must cast.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class GL_FileReadWirte
{
    private string _filePath;

    public GL_FileReadWirte()
    {
    }

    public void Init(string path)
    {
        _filePath = Application.persistentDataPath + "/" + path;
    }

    public void Write(object obj)
    {
        using Stream stream = File.Open(_filePath, FileMode.Create);
        if (null == stream)
        {
            return;
        }
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, obj);
        stream.Close();
    }

    public object Read()
    {
        object result = null;

        using Stream stream = File.Open(_filePath, FileMode.OpenOrCreate);
        if (null == stream || 0 == stream.Length)
        {
            stream.Close();
            return null;
        }
        BinaryFormatter bf = new BinaryFormatter();
        result = bf.Deserialize(stream);
        stream.Close();

        return result;
    }
}
