/*
 * Loads the ItemStorageCount table. Each row gives a storage size, the amount added, a price type
 * and a price value, and is stored keyed by MaxStorage.
 */
using Packet;

namespace DORTATIA
{
    public class ItemStorageCountData
    {
        public int MaxStorage;
        public int AddStorage;
        public Packet.DataType.ePriceType PriceType;
        public int PriceValue;
    }

    public class ItemStorageCount : CSVLoader<ItemStorageCountData>
    {
        public ItemStorageCount()
            : base("ItemStorageCount", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;

            ItemStorageCountData newData = new ItemStorageCountData();

            newData.MaxStorage = int.Parse(_stat[nIndex++]);
            newData.AddStorage = int.Parse(_stat[nIndex++]);
            // The price type is read through Util.ParseEnum rather than the base loader's
            // ParseEnum, and it is the third of the four cells consumed.
            newData.PriceType = Util.ParseEnum<Packet.DataType.ePriceType>(_stat[nIndex++], false, true);
            newData.PriceValue = int.Parse(_stat[nIndex++]);

            _dictionary.Add(newData.MaxStorage, newData);
        }
    }
}
