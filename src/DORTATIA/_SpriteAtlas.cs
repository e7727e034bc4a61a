/*
 * Stores an atlas texture and material with a list of named sprite entries, and returns a sprite
 * by exact name lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


namespace DORTATIA
{
    /// <summary>
    /// Pairs a sprite with the material to draw it with.
    /// </summary>
    [System.Serializable]
    public struct sImageData
    {
        public Sprite Sprite;

        public Material Material;

        /// <param name="spr_">Sprite 지정.</param>
        /// <param name="mtrl_">Material 지정.</param>
        public sImageData(Sprite spr_, Material mtrl_)
        {
            this.Sprite = spr_;
            this.Material = mtrl_;
        }
    }

    /// <summary>
    /// One named atlas entry; GetSprite reads only Name and Sprite, and Rect and Pivot are stored
    /// alongside them.
    /// </summary>
    [System.Serializable]
    public class cSpriteData
    {
        public string Name;
        public Rect Rect;
        public Vector2 Pivot;
        public Sprite Sprite;
    }


    /// <summary>
    /// 스프라이트를 관리하고 얻어낼 수 있는 아틀라스 컴포넌트. <br />
    /// 별도로 Atlas가 필요한 항목이라면 이 컴포넌트를 설정해서 활용한다. <br />
    /// </summary>
    public class SpriteAtlas : MonoBehaviour
    {
        [SerializeField] protected Texture2D _texture;
        [SerializeField] protected Material _material;
        /// <summary>
        /// Serialized, so the entries are kept with the component rather than built at runtime.
        /// </summary>
        [SerializeField] protected List<cSpriteData> _listSpriteData;


        public Texture2D Texture
        {
            get { return _texture; }
            set { _texture = value; }
        }

        public Material Material
        {
            get { return _material; }
            set { _material = value; }
        }

        public List<cSpriteData> ListSpriteData
        {
            get { return _listSpriteData; }
            set { _listSpriteData = value; }
        }

        /// <summary>
        /// Searches the list in order, so when two entries share a name, the first one wins.
        /// </summary>
        public Sprite GetSprite(string name_)
        {
            // 이름이 일치하는 Sprite 데이터 찾기
            cSpriteData retData = ListSpriteData.Find(
                (cSpriteData data) =>
                {
                    return (data.Name == name_);
                });

            // An unknown name gives null rather than an exception.
            if(null == retData)
            {
                return null;
            }

            return retData.Sprite;
        }

    
    }
}
