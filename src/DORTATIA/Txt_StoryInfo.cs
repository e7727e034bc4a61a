/*
 * Reads story rows of ten positional columns into records keyed by Story_Index, turning the act
 * column into eStoryActType and keeping chapter, scene, reward and description texts.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    [Serializable]
    public class Txt_StoryInfoData
    {
        public int Story_Index;
        public eStoryActType Story_Act;
        public string Story_Act_Name;
        public int Chapter;
        public string Open;
        public string Scene_Title;
        public string Chapter_Name;
        public string Reward_Icon;
        public string Reward_Description;
        public string Story_Description;
    }


    public class Txt_StoryInfo : CSVLoader<Txt_StoryInfoData>
    {
        public Txt_StoryInfo()
            : base("Txt_StoryInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            // 값 읽기 시작 //  
            int index = 0;

            Txt_StoryInfoData data = new Txt_StoryInfoData();

            data.Story_Index = ParseInt(column_[index++]);
            // The act is cast from the parsed integer, and a C# enum cast does not check the
            // value, so a number with no named member is stored as is.
            data.Story_Act = (eStoryActType)ParseInt(column_[index++]);
            data.Story_Act_Name = ParseString(column_[index++], true);
            data.Chapter = ParseInt(column_[index++]);
            data.Open = ParseString(column_[index++]);
            data.Scene_Title = ParseString(column_[index++]);
            data.Chapter_Name = ParseString(column_[index++], true);
            data.Reward_Icon = ParseString(column_[index++]);
            data.Reward_Description = ParseString(column_[index++], true);
            data.Story_Description = ParseString(column_[index++], true);

            // Story_Index is the key, so a repeated index makes Add throw ArgumentException.
            _dictionary.Add(data.Story_Index, data);
        }
    }
}
