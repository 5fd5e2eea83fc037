/*
 * Fills a UI text with two name listings. Start sorts a plain name list and a list of FriendNames.
 * It writes every plain name reversed through GetName, then line breaks, then each entry through
 * GetNameRTL, which reverses only names flagged as right-to-left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class rtlnames : MonoBehaviour
{
        public Text nametext;
        private List<string> _names;
        /// <summary>
        /// Holds four entries while _names holds six; Start still walks six indices, so
        /// GetNameRTL's clamping repeats the last sorted entry for indices 4 and 5.
        /// </summary>
        private List<FriendNames> _namesD;

        void Start()
        {
                _names = new List<string>();
                _namesD = new List<FriendNames>();
                _names.Add("دعوة");
                _names.Add("sdf");
                _names.Add("про");
                _names.Add("авт");
                _names.Add("fgh");
                _names.Add("جرفاس");
                // List<string>.Sort and FriendNames.CompareTo both use culture-aware string
                // comparison, so the two lists are ordered the same way.
                _names.Sort();

                _namesD.Add(new FriendNames("دعوة", true));
                _namesD.Add(new FriendNames("sdf", false));
                _namesD.Add(new FriendNames("fgh", false));
                _namesD.Add(new FriendNames("جرفاس", true));
                _namesD.Sort();

                nametext.text = string.Empty;
                int i;
                int count = _names.Count;
                for (i = 0; i < count; i++)
                {
                        nametext.text += GetName(i,true) + "\n";
                }
                nametext.text += "\n\n\n";
                for (i = 0; i < count; i++)
                {
                        nametext.text += GetNameRTL(i) + "\n";
                }
        }

        public string GetNameRTL(int idx)
        {
                // An index at or past the end is clamped to the last entry; an empty list gives
                // index -1, which throws.
                int index = idx>=_namesD.Count ? _namesD.Count-1 : idx;
                string result = string.Empty;
                if (_namesD[index]._isRTL)
                {
                        int l = _namesD[index]._name.Length;
                        char[] ca = _namesD[index]._name.ToCharArray(0, l);
                        // Reverses the UTF-16 chars one by one, so a name of length 4 comes back
                        // with chars 3, 2, 1, 0.
                        for (int i = l-1; i >=0; --i)
                        {
                                result += ca[i];
                        }
                        
                }
                else
                {
                        result = _namesD[index]._name;
                }
                return result;
        }
        
        public string GetName(int idx, bool isRTL)
        {
                int index = idx>=_names.Count ? _names.Count-1 : idx;
                string result = string.Empty;
                if (isRTL)
                {
                        int l = _names[index].Length;
                        char[] ca = _names[index].ToCharArray(0, l);
                        for (int i = l-1; i >=0; --i)
                        {
                                result += ca[i];
                        }
                        
                }
                else
                {
                        result = _names[index];
                }
                return result;
        }
        void Update()
        {
                
        }
}


public class FriendNames : System.IComparable<FriendNames>
{
        public string _name;
        public bool _isRTL;

        public FriendNames (string name, bool isRTL)
        {
                _name = name;
                _isRTL = isRTL;
        }

        public int CompareTo(FriendNames other)
        {
                // A non-null instance sorts after null; otherwise names are compared with
                // string.CompareTo.
                if (other == null) return 1;
                return _name.CompareTo(other._name);
        }
}
