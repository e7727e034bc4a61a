/*
 * Pairs a costume index with its name text; both are set once by the constructor and are read-only
 * afterward.
 */
namespace GameLib.Data
{
    /// <summary>
    /// 코스튬 정보를 담은 구조체
    /// </summary>
    public class TXT_CostumeInfo
    {
        public TXT_CostumeInfo(int costumeIndex, string name)
        {
            this.Costume_Index = costumeIndex;
            this.Name = name;
        }

        public int Costume_Index { get; private set; }
        public string Name { get; private set; }
    }
}
