/*
 * Rebuilds a leaderboard list in the UI from a list of players. It uses static scene references
 * that must be assigned before DisplayLeaderBoard is called. It clears the content parent and sets
 * the difficulty, score and rank labels. It then clones the _ProfileContent template once per
 * player in list order, so rank follows the list's order. Each row's children are addressed by
 * index: background, avatar, rank, name and score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.IO;
namespace RalmeTix
{
    public class LeaderBoardManager : MonoBehaviour
    {
        /// <summary>
        /// Template cloned for each row; it needs at least five children in the order the loop
        /// below indexes them.
        /// </summary>
        public static GameObject _ProfileContent;
        public static GameObject _ContentParent;

        public static Sprite _RedBg;
        public static Sprite _BlueBg;
        public static Sprite _GreenBg;
        public static Sprite _PurpleBg;
        public static Text _DifficultyText;

        public static Text _CurrentScoreText;
        public static Text _CurrentRankText;
        
        public static string _FBLinkstr;
        public static void DisplayLeaderBoard(List<LeaderBoardObj> CurrentPlayerList, string GameDifficulty, string CurrentScore,string CurrentRank,string FBLink)
        {

            #region Layout Arrage
            Debug.Log("MethodCall");
            _FBLinkstr = FBLink;

            // An empty difficulty string hides the label instead of showing a bare prefix.
            _DifficultyText.gameObject.SetActive(true);
            // The label is activated first, so one hidden by an earlier call reappears when a
            // difficulty is given.
            if(GameDifficulty.Length>0)
                _DifficultyText.text = "Difficulty :  " + GameDifficulty;
            else
                _DifficultyText.gameObject.SetActive(false);

            foreach (Transform child in _ContentParent.transform)
            {
                // Destroy is deferred to the end of the frame, so the old rows are still children
                // while the new ones are added.
                GameObject.Destroy(child.gameObject);
            }




            _CurrentScoreText.text = "Completed Level : " + CurrentScore;
            _CurrentRankText.text = "Your Rank : " + CurrentRank;



            #endregion
            for (int i = 0; i < CurrentPlayerList.Count; i++)
            {
                Debug.Log("Obj " + _ProfileContent.name);
                GameObject _tempObj = Instantiate(_ProfileContent);
                // SetParent keeps the world position by default, so scale and position are reset
                // afterwards.
                _tempObj.transform.SetParent(_ContentParent.transform);
                _tempObj.transform.localScale = Vector3.one;
                _tempObj.transform.position = new Vector3(0, 0, 0);
                _tempObj.transform.name     = "ProfileObj" + i;
                
                // The fixed 128 by 128 rect expects each profile texture to be at least that size;
                // the default Vector2 puts the pivot at the bottom-left corner.
                _tempObj.transform.GetChild(1).GetComponent<Image>().sprite = Sprite.Create(CurrentPlayerList[i].ProfileSprite, new Rect(0, 0, 128, 128), new Vector2());
                // Ranks are 1-based list positions, so the first player shows 1.
                _tempObj.transform.GetChild(2).GetComponent<Text>().text = ( i+1).ToString();
                _tempObj.transform.GetChild(3).GetComponent<Text>().text = CurrentPlayerList[i].PlayerName;
                _tempObj.transform.GetChild(4).GetComponent<Text>().text = CurrentPlayerList[i].PlayerScore;

                // The top three rows get red, blue and green backgrounds, and every later row is
                // purple.
                switch (i)
                {
                    case 0:
                        _tempObj.transform.GetChild(0).GetComponent<Image>().sprite = _RedBg;
                        break;
                    case 1:
                        _tempObj.transform.GetChild(0).GetComponent<Image>().sprite = _BlueBg;
                        break;
                    case 2:
                        _tempObj.transform.GetChild(0).GetComponent<Image>().sprite = _GreenBg;
                        break;
                    default:
                        _tempObj.transform.GetChild(0).GetComponent<Image>().sprite = _PurpleBg;
                        break;
                }

            }            
        }
    }

    public class LeaderBoardObj
    {
        /// <summary>
        /// Avatar source; only its bottom-left 128 by 128 pixels are shown.
        /// </summary>
        public Texture2D ProfileSprite;
        public string PlayerName;
        public string PlayerScore;
    }

}
