/*
 * Holds only empty Unity message handlers and two empty public UI handlers, one for a button click
 * and one for a toggle change, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.UI; 
using DORTATIA; 

namespace DORTATIA
{
    public class GuideScript : MonoBehaviour
    { 
        void Reset() 
        { 
        } 

        void Awake() 
        { 
        } 

        void OnEnable() 
        { 
        } 

        void Start() 
        { 
        } 

        void FixedUpdate() 
        { 
        } 

        void Update() 
        { 
        } 

        void LateUpdate() 
        { 
        } 

        void OnLevelWasLoaded() 
        { 
        } 

        void OnDisable() 
        { 
        } 

        void OnDestroy() 
        { 
        } 

        void OnApplicationPause(bool isPause_) 
        { 
        } 

        void OnApplicationQuit() 
        { 
        } 

        void OnMouseUpAsButton() 
        { 
        } 

        /// <summary>
        /// Public and parameterless, the shape a UI Button onClick event can target; the bool
        /// parameter below matches a Toggle's value-changed event.
        /// </summary>
        public void OnClick_BtnSampleCode() 
        { 
        } 

        public void OnValueChanged_TglSampleCode(bool isOn_) 
        { 
        } 
    }
}
