/*
 * Keeps one SaveLoad alive across scene loads and stores its playerName as JSON in saveFile.aou
 * under the persistent data path. Save overwrites that file, and Load leaves playerName unchanged
 * when the file is missing or parses to null.
 */
using UnityEngine;
using System.IO;


[System.Serializable]
class SaveFile
{

    public string playerName;
}

public class SaveLoad : MonoBehaviour
{
    // Saving and loading data on the player
    public static SaveLoad instance;
    public string playerName;

    private void Awake()
    {
        // instance is static, so the first Awake claims it and any later copy destroys its whole
        // game object.
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/saveFile.aou"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/saveFile.aou");

            SaveFile sf = JsonUtility.FromJson<SaveFile>(json);

            if (sf != null)
            {
                playerName = sf.playerName;
            }

            print("file loaded " + Application.persistentDataPath);
        }
        else
        {
            print("file does not exist " + Application.persistentDataPath);
        }
    }

    public void Save()
    {
        SaveFile sf = new SaveFile();

        sf.playerName = playerName;

        File.WriteAllText(Application.persistentDataPath + "/saveFile.aou", JsonUtility.ToJson(sf));

        print("file saved");
    }

}
