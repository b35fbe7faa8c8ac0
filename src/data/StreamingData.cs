/*
 * A lazily created singleton loads a banned-word list from streaming assets in a Unity coroutine,
 * then masks or detects those words in strings. LoadBanWordData must finish before ReplaceBanWord
 * or CheckIfHaveBanWord can find anything; until then both behave as if the list were empty.
 */
using UnityEngine;
using System.Collections;

namespace data
{
    public class StreamingData
    {
        public string[] banWords;


        public StreamingData()
        {

        }

        private static StreamingData instance = null;

        public static StreamingData GetInstance()
        {
            if (instance == null)
            {
                instance = new StreamingData(); 
            }

            return instance; 
        }

        public IEnumerator LoadBanWordData()
        {
            string fileName = string.Empty; 

            // GameDefines.ISForShenHe selects which of the two list files is read.
            if (!GameDefines.ISForShenHe)
                fileName = "banwords.txt";
            else
                fileName = "banwordstishen.txt"; 


            WWW www;  
          
            if (Application.platform == RuntimePlatform.Android)
                www = new WWW(Application.streamingAssetsPath+"/" + fileName);
            else
                www = new WWW("file:///" + Application.streamingAssetsPath + "/" + fileName);

            // Yielding the WWW pauses the coroutine until the download finishes, so the caller
            // must run this through StartCoroutine.
            yield return www;

            if (!www.Equals(string.Empty) && !www.Equals(null))
            {
                Debug.Log(www.text); 
                // Entries in the word list are separated by the ideographic comma '、', and the
                // spaces and line breaks around them are dropped.
                banWords = www.text.Split('、', System.StringSplitOptions.TrimEntries); 
            }


        }

        /// <summary>
        /// Masks each banned word found in oldWord with one '*' per character, so the word "bad"
        /// turns "a bad day" into "a *** day"; when nothing matches or no list is loaded, newWord
        /// stays empty rather than becoming a copy of oldWord.
        /// </summary>
        public void ReplaceBanWord(string oldWord, out string newWord)
        {
            newWord = string.Empty;

            if (banWords == null)
                return; 

            foreach (string word in banWords)
            {
                if (string.IsNullOrEmpty(word.Trim()))
                    continue; 

                if (oldWord.Contains(word))
                {
                    string s = string.Empty; 


                    for (int i = 0; i < word.Length; ++i)
                        s += "*";

                    // Each later match is applied to the already masked text, so every banned word
                    // present ends up masked.
                    newWord = (newWord.Length > 0 ? newWord : oldWord).Replace(word, s);
                }
            }
        }

        /// <summary>
        /// Returns true at the first banned word contained in str; entries that are blank after
        /// trimming are skipped, because Contains with an empty string is always true.
        /// </summary>
        public bool CheckIfHaveBanWord(string str)
        {
            if (banWords == null)
                return false;

            foreach (string word in banWords)
            {
                if (string.IsNullOrEmpty(word.Trim()))
                    continue;

                if (str.Contains(word))
                    return true;
            }

            return false; 
        }
    }
}
