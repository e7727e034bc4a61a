/*
 * Masks or detects listed bad words in text using a trie of BadWordNode objects keyed by
 * lower-cased characters. AddBadWord builds a path for each word and marks where the word ends.
 * Filter and IsContainingBadWord try every start position of the input and ask Match how long a
 * bad word runs from there. Match skips punctuation while walking the trie, so a word split by
 * spaces or symbols still matches, and those symbols are masked along with it. A word must be
 * added before filtering can find it.
 */
using System.Collections.Generic;

namespace VELDANIA
{
    public class BadWordFilter
    {
        const string PUNCTUTATIONS = " `~!@#$%^&*()-_=+\\|[{]};:'\",<.>/?";
        const int CHECK_LIMIT_WORD_LENGTH = 0;

        /// <summary>
        /// Root of the trie. It stands for the empty prefix and is never marked as a word end.
        /// </summary>
        BadWordNode _rootNode = new BadWordNode();
        
        public BadWordFilter()
        {
        }

        public void AddBadWord(string word_)
        {
            BadWordNode currParent = _rootNode;

            // An empty word is ignored, so the root never becomes a leaf. Adding the same word
            // twice reuses the existing path.
            if (0 < word_.Length)
            {
                for (int charIndex = 0; charIndex < word_.Length; ++charIndex)
                {
                    currParent = currParent.AddChild(word_[charIndex]);
                }

                // Only the last node is marked, so a prefix of this word is not a bad word unless
                // it is added on its own.
                currParent.IsLeafNode = true;
            }
        }

        public string Filter(string original_)
        {
            string filteredText = original_;

            int filterOriginalWordIndex = 0;

            while (filterOriginalWordIndex < original_.Length)
            {
                string startChar = original_.Substring(filterOriginalWordIndex, original_.Length - filterOriginalWordIndex);

                // Match returns the span, counted in input characters including skipped
                // punctuation, of the longest bad word starting here, or 0 if none starts here.
                int offset = Match(startChar);
                if (0 < offset)
                {
                    string filteredWord = "*";

                    for (int filterIndex = 1; filterIndex < offset; ++filterIndex)
                    {
                        filteredWord += "*";
                    }

                    // Each mask is exactly as long as the text it replaces, so indices into
                    // original_ stay valid for filteredText. Example: with words "ab" and "abc",
                    // input "xa-bc!" matches 4 characters at index 1 and becomes "x****!".
                    filteredText = string.Format("{0}{1}{2}", filteredText.Substring(0, filterOriginalWordIndex), filteredWord, filteredText.Substring(filterOriginalWordIndex + offset));

                    // Skips past the masked span so no part of it is matched again.
                    filterOriginalWordIndex += offset;
                }
                else
                {
                    ++filterOriginalWordIndex;
                }
            }

            return filteredText;
        }

        public bool IsContainingBadWord(string text_)
        {
            const bool SUCCESS_CODE = true;
            const bool FAILED_CODE = false;

            for (int i = 0; i < text_.Length; ++i)
            {
                string startChar = text_.Substring(i, text_.Length - i);

                int checkLimit = Match(text_.Substring(i, text_.Length - i));

                // The start index is always before the end of the text, so startChar is never
                // empty. Any nonzero Match result means a bad word starts at i, and the scan stops
                // at the first one.
                if (startChar.Length == checkLimit || checkLimit != 0)
                {
                    return SUCCESS_CODE;
                }
            }

            return FAILED_CODE;
        }


        //--------------------------------------------------------------------
        int Match(string text_)
        {
            if( text_.Length <= 0 )
            {
                return 0;
            }

            //--- 첫 글자가 구두점인 경우는 무조건 실패한다.
            if (IsPunctutation(text_[0]))
            {
                return 0;
            }

            BadWordNode currentNode = _rootNode;

            int offset = 0;

            for (int charIndex = 0; charIndex < text_.Length; ++charIndex)
            {
                char character = text_[charIndex];

                if (IsPunctutation(character))
                {
                    continue;
                }

                // FindChild lower-cases the character, so matching ignores case.
                currentNode = currentNode.FindChild(character);

                if (currentNode == null)
                {
                    // When no path continues, the result is the end of the longest word already
                    // completed, or 0 if none was.
                    return offset;
                }

                if (currentNode.IsLeafNode)
                {
                    // The offset includes the skipped punctuation, and a later leaf overwrites it,
                    // so the longest word wins. For "a-bc" with words "ab" and "abc", the offset
                    // becomes 3 at 'b' (index 2), then 4 at 'c'.
                    offset = charIndex + 1;
                }
            }

            return offset;
        }

        /// <summary>
        /// Performs the same walk as Match, but also appends each non-punctuation character it
        /// steps through to checkedText_, including characters after the last completed word.
        /// </summary>
        int Match(string text_, ref string checkedText_)
        {
            if (text_.Length <= 0)
            {
                return 0;
            }

            //--- 첫 글자가 구두점인 경우는 무조건 실패한다.
            if (IsPunctutation(text_[0]))
            {
                return 0;
            }

            BadWordNode currentNode = _rootNode;

            int offset = 0;

            for (int charIndex = 0; charIndex < text_.Length; ++charIndex)
            {
                char character = text_[charIndex];

                if (IsPunctutation(character))
                {
                    continue;
                }

                currentNode = currentNode.FindChild(character);

                if (currentNode == null)
                {
                    return offset;
                }

                checkedText_ += character;

                if (currentNode.IsLeafNode)
                {
                    offset = charIndex + 1;
                }
            }

            return offset;
        }

        bool IsPunctutation(char character_)
        {
            // The set includes the space character, so spaces are skipped inside a word and a
            // match cannot begin on one.
            return PUNCTUTATIONS.IndexOf(character_) != -1;
        }
    }


    /// <summary>
    /// A trie node holds its children keyed by lower-cased character, plus a flag marking where an
    /// added word ends.
    /// </summary>
    class BadWordNode
    {
        const int WORD_BYTE_MAX = 256;

        Dictionary<char, BadWordNode> _nodeMap = new Dictionary<char, BadWordNode>();

        public BadWordNode()
        {
            IsLeafNode = false;
        }

        //---------------------------------------------------------------------
        public bool IsLeafNode
        {
            set;
            get;
        }

        public BadWordNode AddChild(char character_)
        {
            // Keys are stored lower-cased so that AddChild and FindChild agree whatever the input
            // case is.
            char baseChar = char.ToLower(character_);

            BadWordNode existedNode = FindChild(baseChar);
            if (existedNode == null)
            {
                existedNode = new BadWordNode();

                _nodeMap.Add(baseChar, existedNode);
            }

            return existedNode;
        }

        public BadWordNode FindChild(char character_)
        {
            char baseChar = char.ToLower(character_);

            BadWordNode foundNode = null;

            if (_nodeMap.TryGetValue(baseChar, out foundNode))
            {
                return foundNode;
            }

            return null;
        }
    }
}
