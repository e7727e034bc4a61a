/*
 * Holds the effects and sounds for a skill's pre-stage plus a Spell_index_pre number. Both lists
 * are created in Awake, so AddEffect and AddSound need Awake to have run first, and the getters
 * return the live lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
    public class GameActionSkillPre : IGameAction
    {
        List<GameActionEffect> _EffectList;
        List<GameActionSound> _SoundList;

        public int Spell_index_pre;

        public GameActionSkillPre()
        {
        }
        void Awake()
        {
            _EffectList = new List<GameActionEffect>();
            _SoundList = new List<GameActionSound>();
        }
        void Start()
        {

        }

        public void AddEffect( GameActionEffect effect )
        {
            _EffectList.Add(effect);
        }

        public void AddSound(GameActionSound sound)
        {
            _SoundList.Add(sound);
        }

        public List<GameActionEffect> GetEffectList()
        {
            return _EffectList;
        }

        public List<GameActionSound> GetSoundList()
        {
            return _SoundList;
        }
    }
}
