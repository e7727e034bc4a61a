/*
 * Gathers one account's id and serial number, info, characters, item and skill storage, and item
 * and skill decks into a single object. It has no constructor, so every reference property stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AccountXMLData
    {
        public string AccountId { get; set; }
        public Int64 AccountSN { get; set; }

        public AccountInfoXMLData AccountInfoXMLData { get; set; }
        public List<CharacterXMLData> CharacterXMLDataList { get; set; }
        public ItemStorageXMLData ItemStorageXMLData { get; set; }
        public SkillStorageXMLData SkillStorageXMLData { get; set; }
        public List<ItemDeckXMLData> ItemDeckXMLDataList { get; set; }
        public List<SkillDeckXMLData> SkillDeckXMLDataList { get; set; }
    }
}
