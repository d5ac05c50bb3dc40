/*
 * Writes a DataGameSession snapshot as JSON to a file under the persistent data path and reads it
 * back.
 */
using UnityEngine;
using System.IO;

public static class SaveSystem
{
    public static void SaveData(GameSession gameSession)
    {
        // Save and load must build the same string: the file name inside persistentDataPath.
        string _path = Path.Combine(Application.persistentDataPath, "player.met");
        DataGameSession _data = new DataGameSession(gameSession);

        // WriteAllText replaces any previous file contents in full.
        File.WriteAllText(_path, JsonUtility.ToJson(_data));
    }

    public static DataGameSession LoadData()
    {
        string _path = Path.Combine(Application.persistentDataPath, "player.met");

        if (File.Exists(_path))
        {
            // A missing file and unparsable content both return null, and GameSession.LoadData
            // answers that by writing a fresh save.
            try
            {
                DataGameSession _data = JsonUtility.FromJson<DataGameSession>(File.ReadAllText(_path));
                return _data;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        else
        {
            Debug.LogError("No encontramos partida guardada" + _path);
            return null;
        }
    }
}
