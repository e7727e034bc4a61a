/*
 * Holds one store item parsed from a '/'-separated string, keeping the price both as display text
 * and as a plain number. Every field starts empty and stays empty when the input is null or empty.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DORTATIA
{
    public class InAppItemInfo  
    {
        public string ProductID;
        public string Title;
        public string CurrencyCode;
        public string NonConvertCurrencyCode;
        public string Price;
        public string NonConvertPrice;
        public string Description;
        public InAppItemInfo()
        {
            ProductID = string.Empty;
            Title= string.Empty;
            CurrencyCode= string.Empty;
            NonConvertCurrencyCode = string.Empty;
            Price= string.Empty;
            NonConvertPrice = string.Empty;
            Description= string.Empty;
        }
        /// <summary>
        /// Fields are dotted product ID, title, currency, price in micro-units and description. For
        /// "x.y.gem/Gems (App)/KRW/1200000000/d", ProductID is "gem", Title is "Gems " and
        /// NonConvertPrice is "1200".
        /// </summary>
        public void SetInAppItemInfo(string Info)
        {
            if (!string.IsNullOrEmpty(Info))
            {
                string[] parse = Info.Split('/');

                //0=productId
                string[] productIDsplit = parse[0].Split('.');
                ProductID = productIDsplit[2];

                //1=Title
                if (parse[1].Contains("("))
                {
                    Title = parse[1].Substring(0, parse[1].IndexOf("("));
                }
                else
                {
                    Title = parse[1];
                }
                
                //2=currencyCode
                if (parse[2] == "KRW")
                {
                    CurrencyCode = "￦";
                }
                else
                {
                    CurrencyCode = "$";
                }

                NonConvertCurrencyCode = parse[2];
                Price = CurrencyCode + " " + (System.Convert.ToSingle(parse[3]) * 0.000001f);
                NonConvertPrice = ((System.Convert.ToSingle(parse[3]) * 0.000001f)).ToString();

                Description = parse[4];
            }
        }
    }
}
