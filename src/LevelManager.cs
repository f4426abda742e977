/*
 * Tracks cleared levels for three quiz categories as arrays of 0/1 flags, one array per list of
 * level buttons, and mirrors them onto those buttons and onto the category buttons. Awake builds
 * the arrays, reads them back from SavedGameData.txt in the persistent data path and runs
 * LevelCheckInit. LevelCheckInit adopts the arrays, carries clears from later categories back to
 * earlier ones, enables category buttons and calls LoadLevel to refresh the buttons of the
 * category in _GameType. After a round, LevelUnlockCheck sets flags for the current category, then
 * reinitialises, writes the file and refreshes again. The fields and OverAllLevelData hold the
 * same array instances, so a write through either is seen by both until one of them is replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    /// <summary>
    /// Category buttons; entries 1 and 2 are enabled by LevelCheckInit once enough levels of the
    /// category before them are cleared.
    /// </summary>
    public GameObject[] ParentLevelObj;
    public GameObject[] ImageLevelObj;
    public GameObject[] DomesticLevelObj;
    public GameObject[] InternatonalLevelObj;

    /// <summary>
    /// One flag per level button in the matching object array; 1 means that level is cleared, which
    /// makes the next button playable.
    /// </summary>
    public int[] ImagelvelData;
    public int[] DomesticLevelData;
    public int[] InternationalLevelData;

    /// <summary>
    /// Keeps the three flag arrays in the fixed order picture, domestic, international, which is
    /// also the line order of the save file.
    /// </summary>
    List<int[]> OverAllLevelData;

    public MainGameType _GameType;

    /// <summary>
    /// Runs after Awake, so any _GameType set in the Inspector is replaced by PICTURE; the list is
    /// rebuilt from the arrays that LevelCheckInit left in the fields.
    /// </summary>
    void Start () {
        _GameType = MainGameType.PICTURE;
        OverAllLevelData = new List<int[]>();
        OverAllLevelData.Add(ImagelvelData);
        OverAllLevelData.Add(DomesticLevelData);
        OverAllLevelData.Add(InternationalLevelData);
    }

    /// <summary>
    /// Awake builds the arrays and loads the saved file; Start then runs, rebuilds the list from
    /// those arrays and resets _GameType to PICTURE.
    /// </summary>
    private void Awake()
    {
        ImagelvelData = new int[ImageLevelObj.Length];
        DomesticLevelData = new int[DomesticLevelObj.Length];
        InternationalLevelData = new int[InternatonalLevelObj.Length];

        OverAllLevelData = new List<int[]>();
        OverAllLevelData.Add(ImagelvelData);
        OverAllLevelData.Add(DomesticLevelData);
        OverAllLevelData.Add(InternationalLevelData);

        LoadExistingData();
    }

    /// <summary>
    /// Updates the flags for the current category: earlier categories are forced fully cleared,
    /// the current one keeps its flags and gets levels 0..current_Level marked when TotalAnswer is
    /// at least 10, and later categories keep their arrays.
    /// </summary>
    public void LevelUnlockCheck(int current_Level , int TotalAnswer)
    {
        // The new list is filled from the fields after the switch, so an array replaced inside a
        // case is the one that gets saved.
        OverAllLevelData = new List<int[]>();

        Debug.Log("Call 1 ");
        switch (_GameType)
        {
            case MainGameType.PICTURE:
                {
                        Debug.Log("ImagelvelData " + DomesticLevelObj.Length +" : "+TotalAnswer +" : "+current_Level);
                    // Indices 0 through current_Level are written, so current_Level must be below
                    // the array length; with 10 or more right answers and current_Level 2, levels
                    // 0, 1 and 2 are marked cleared.
                    if (TotalAnswer >= 10)
                    {
                        for (int i = 0; i <= current_Level; i++)
                        {
                            ImagelvelData[i] = 1;
                        }
                    }
                    break;
                 }

            case MainGameType.DOMESTIC:
                {

                    // A domestic round implies every picture level is cleared, so the picture
                    // flags are rebuilt as all ones.
                    ImagelvelData = new int[ImageLevelObj.Length];
                    for (int i = 0; i < ImageLevelObj.Length; i++)
                    {
                        ImagelvelData[i] = 1;
                    }

                    Debug.Log("DomesticLevelData " + DomesticLevelObj.Length + " : " + TotalAnswer + " : " + current_Level);
                    if (TotalAnswer >= 10)
                    {
                        for (int i=0;i<= current_Level ; i++)
                        {
                            Debug.Log("Domestic Levl");
                            DomesticLevelData[i] = 1;

                        }
                    }
                    break;
                }

            case MainGameType.INTERNATIONAL:
                {
                    // An international round implies both earlier categories are fully cleared, so
                    // the picture and domestic flags are rebuilt as all ones.
                    ImagelvelData = new int[ImageLevelObj.Length];
                    for (int i = 0; i < ImageLevelObj.Length; i++)
                    {
                        ImagelvelData[i] = 1;
                    }
                    DomesticLevelData = new int[DomesticLevelObj.Length];
                    for (int i = 0; i < DomesticLevelObj.Length; i++)
                    {
                        Debug.Log("Domestic Levl");
                        DomesticLevelData[i] = 1;
                    }
                    if (TotalAnswer >= 10)
                    {
                        for (int i = 0; i <= current_Level; i++)
                        {
                            InternationalLevelData[i] = 1;
                        }
                    }
                    break;
                }

            // Any other game type updates the picture flags, the same as PICTURE.
            default:
                if (TotalAnswer >= 10)
                {
                    for (int i = 0; i <= current_Level; i++)
                    {

                        ImagelvelData[i] = 1;
                    }
                }
                break;

        }

        OverAllLevelData.Add(ImagelvelData);
        OverAllLevelData.Add(DomesticLevelData);
        OverAllLevelData.Add(InternationalLevelData);

        // LevelCheckInit already ends with LoadLevel, so the buttons are refreshed there and once
        // more after the save.
        LevelCheckInit(OverAllLevelData);
        SaveDataToFile(OverAllLevelData);

        LoadLevel();
    }

    /// <summary>
    /// Button i is playable when flag i-1 is set, so clearing level k unlocks level k+1, and button
    /// 0 is never changed. For example, flags 1,1,0,0 unlock buttons 1 and 2 and lock button 3.
    /// </summary>
    public void LoadLevel()
    {

        Debug.Log("Call 2 ");
        switch (_GameType)
        {
            case MainGameType.PICTURE:
                {
                    for (int i = 1; i < ImageLevelObj.Length; i++)
                    {
                        if (ImagelvelData[i - 1] == 1)
                        {
                            ImageLevelObj[i].GetComponent<Button>().interactable = true;
                            // Child 0 of each button is shown only while that button is locked.
                            ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                            // The loop runs upward, so the stored value ends as the one-based
                            // number of the highest unlocked button; it is not written when no
                            // button is unlocked.
                            PlayerPrefs.SetInt("ImageCoinLevel", i + 1);
                        }
                        else
                        {
                            ImageLevelObj[i].GetComponent<Button>().interactable = false;
                            ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                    }

                    break;
                }

                case MainGameType.DOMESTIC:
                {
                    Debug.Log("Check Unlk");
                    // Categories before the current one are shown fully unlocked without reading
                    // their flags.
                    for (int i = 1; i < ImageLevelObj.Length; i++)
                    {
                            ImageLevelObj[i].GetComponent<Button>().interactable = true;
                            ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                    }

                    for (int i = 1; i < DomesticLevelObj.Length; i++)
                    {
                        if (DomesticLevelData[i - 1] == 1)
                        {
                            DomesticLevelObj[i].GetComponent<Button>().interactable = true;
                            DomesticLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                            PlayerPrefs.SetInt("DomesticCoinLevel", i + 1);
                        }
                        else
                        {
                            DomesticLevelObj[i].GetComponent<Button>().interactable = false;
                            DomesticLevelObj[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                    }

                    break;
                }

            case MainGameType.INTERNATIONAL:
                {
                    for (int i = 1; i < ImageLevelObj.Length; i++)
                    {
                        ImageLevelObj[i].GetComponent<Button>().interactable = true;
                        ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                    }

                    for (int i = 1; i < DomesticLevelObj.Length; i++)
                    {
                        DomesticLevelObj[i].GetComponent<Button>().interactable = true;
                        DomesticLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);

                       
                    }

                    for (int i = 1; i < InternatonalLevelObj.Length; i++)
                    {
                        if (InternationalLevelData[i - 1] == 1)
                        {
                            InternatonalLevelObj[i].GetComponent<Button>().interactable = true;
                            InternatonalLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                            PlayerPrefs.SetInt("InterNatCoinLevel", i + 1);
                        }
                        else
                        {
                            InternatonalLevelObj[i].GetComponent<Button>().interactable = false;
                            InternatonalLevelObj[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                    }


                    break;
                }
            // Other game types use the picture buttons but store no PlayerPrefs value.
            default:
                {

                    for (int i = 1; i < ImageLevelObj.Length; i++)
                    {
                        if (ImagelvelData[i - 1] == 1)
                        {
                            ImageLevelObj[i].GetComponent<Button>().interactable = true;
                            ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                        else
                        {
                            ImageLevelObj[i].GetComponent<Button>().interactable = false;
                            ImageLevelObj[i].transform.GetChild(0).gameObject.SetActive(true);
                        }

                    }

                    break;
                }
        }


    }

    /// <summary>
    /// List entries are adopted by position, so afterwards the fields point at the list's own
    /// arrays; an entry of length zero is not adopted, because the inner loop never runs for it.
    /// </summary>
    public void LevelCheckInit( List<int[]> LoadDataList)
    {

        Debug.Log("Call 3 ");
        for (int i=0;i< LoadDataList.Count; i++)
        {
            for (int j = 0; j < LoadDataList[i].Length; j++)
            {
                switch (i)
                {
                    case 0:
                        ImagelvelData = LoadDataList[i];
                        break;
                    case 1:
                        DomesticLevelData = LoadDataList[i];
                        break;
                    case 2:
                        InternationalLevelData = LoadDataList[i];
                        break;
                    default:
                        ImagelvelData = LoadDataList[i];
                        break;
                }
            }
        }

        // Counts cover index 1 onward and are taken before the propagation below, so flags set
        // there only count on the next call.
        int ImgCount = 0;
        int DomCount = 0;
        int IntnCount = 0;
        // Arrays must be at least as long as their level object lists, or these reads throw;
        // LoadExistingData copies each saved line into an array of that length.
        for (int i = 1; i < ImageLevelObj.Length; i++)
        {
            Debug.Log("Check ImgData     " + ImagelvelData[i]);
            if (ImagelvelData[i] == 1)
            {
                ImgCount += 1;
            }
        }

        for (int i = 1; i < DomesticLevelObj.Length; i++)
        {
            if (DomesticLevelData[i] == 1)
            {
                DomCount += 1;
            }
        }
        for (int i = 1; i < InternatonalLevelObj.Length; i++)
        {
            if (InternationalLevelData[i] == 1)
            {
                IntnCount += 1;
            }
        }

        // A cleared first domestic level marks all picture levels from index 1 on; a cleared first
        // international level marks picture and domestic levels. Reading index 0 needs both of
        // these arrays to be non-empty.
        if (DomesticLevelData[0] == 1)
        {
            for (int i = 1; i < ImageLevelObj.Length; i++)
            {
                ImagelvelData[i] = 1;
            }
        }
        if (InternationalLevelData[0] == 1)
        {
            for (int i = 1; i < ImageLevelObj.Length; i++)
            {
                ImagelvelData[i] = 1;
            }
            for (int i = 1; i < DomesticLevelObj.Length; i++)
            {
                DomesticLevelData[i] = 1;
            }
        }

            Debug.Log("Unlock Img " + ImgCount);
            // Category buttons are only enabled here, and LoadExistingData is what disables them;
            // for example, 11 set picture flags from index 1 on enable ParentLevelObj[1].
            if (ImgCount >= 11)
            {
                ParentLevelObj[1].gameObject.GetComponent<Button>().interactable = true;
            }
            if (DomCount >= 9)
            {
                ParentLevelObj[2].gameObject.GetComponent<Button>().interactable = true;
            }
            // Refreshes the level buttons with the flags as they stand after the propagation
            // above.
            LoadLevel();
    }

    /// <summary>
    /// Only logs; progress is written to disk in LevelUnlockCheck, not on quit.
    /// </summary>
    void OnApplicationQuit()
    {

        Debug.Log("Call 5 ");
    }

    public void LoadExistingData()
    {
        Debug.Log("Call 6 ");
        // Starts at index 1, so the first category button keeps whatever state the scene gives it.
        for (int i = 1; i < ParentLevelObj.Length; i++)
        {
            ParentLevelObj[i].gameObject.GetComponent<Button>().interactable = false;
        }

        // These arrays start all zero. When this runs from Awake, the copy below targets
        // OverAllLevelData, which still holds the arrays built in Awake, and LevelCheckInit then
        // points the fields at those.
        ImagelvelData = new int[ImageLevelObj.Length];
        DomesticLevelData = new int[DomesticLevelObj.Length];
        InternationalLevelData = new int[InternatonalLevelObj.Length];

        if (File.Exists(Application.persistentDataPath + "/SavedGameData.txt"))
        {
            string[] lines = File.ReadAllLines(Application.persistentDataPath + "/SavedGameData.txt");
            List<int[]> loadedData = new List<int[]>();
            // The file is used only if it has exactly three lines and every entry parses as an
            // int; otherwise nothing is copied and the arrays in OverAllLevelData keep their
            // contents.
            bool valid = lines.Length == 3;
            foreach (string line in lines)
            {
                // Empty entries are dropped, so "1,,0" reads as two values and an empty line gives
                // an empty row.
                string[] parts = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] values = new int[parts.Length];
                for (int j = 0; j < parts.Length; j++)
                {
                    if (!int.TryParse(parts[j], out values[j]))
                    {
                        valid = false;
                    }
                }
                loadedData.Add(values);
            }
            if (valid)
            {
                for (int i = 0; i < loadedData.Count; i++)
                {
                    Array.Copy(loadedData[i], OverAllLevelData[i], Math.Min(loadedData[i].Length, OverAllLevelData[i].Length));
                }
            }
        }

        LevelCheckInit(OverAllLevelData);


    }

    public void SaveDataToFile( List<int[]> MyOverAllData)
    {
        string[] lines = new string[MyOverAllData.Count];
        for (int i = 0; i < MyOverAllData.Count; i++)
        {
            string[] values = new string[MyOverAllData[i].Length];
            for (int j = 0; j < values.Length; j++)
            {
                values[j] = MyOverAllData[i][j].ToString();
            }
            lines[i] = string.Join(",", values);
        }
        File.WriteAllLines(Application.persistentDataPath + "/SavedGameData.txt", lines);
    }
    
}
