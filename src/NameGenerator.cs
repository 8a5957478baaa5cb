/*
 * Picks one random name from a text asset with one name per line, and uses it both for the
 * on-screen name and for enemyName.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class NameGenerator : MonoBehaviour
{
    public List<string> firstnames;
    public List<string> surnames;
    public List<string> fullName;
    public string enemyName;

    public TextMeshProUGUI playerName;
    public TextAsset nameText;


    // Start is called before the first frame update
    void Start()
    {
        SetupNames();
        

    }
    
    public void SetupNames()
    {
        // Splitting on both CR and LF and dropping empty entries keeps Windows line endings from
        // producing blank names.
        string[] fullNames = nameText.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        for(int i =0; i < fullNames.Length; i++)
        {
            // Lines are appended without clearing, so inspector entries and names from a second
            // call stay in the pool. An empty pool makes the index below fail.
            fullName.Add(fullNames[i]);
        }

        int value = Random.Range(0, fullName.Count);
        playerName.text = fullName[value];
        enemyName = fullName[value];

    }
      static void ReadString()
    {
      StreamReader reader = new StreamReader("Assets/Resources/playernames.txt");
     
        reader.Close();

    }

    string generateName()
    {

        // Combines one random first name and one random surname, shows the result and returns it.
        string firstname = firstnames[Random.Range(0, firstnames.Count)];
        string surname = surnames[Random.Range(0, surnames.Count)];

        string fullName = firstname + " " + surname;
        playerName.text = fullName;
        return fullName;
    }


}
