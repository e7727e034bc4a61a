/*
 * Keeps references to the character-creation, lobby and cut-scene world canvases in a manager
 * built on MonoManager with the DontDestroyable type argument. Other code sets and reads the
 * canvases through the public properties. Initialize and Terminate do nothing here.
 */
using UnityEngine;

namespace DORTATIA
{
    public class WorldManager : MonoManager<WorldManager, DontDestroyable>
    {
        /// <summary>
        /// These references are marked NonSerialized, so Unity does not save them. They start null
        /// and change only when code assigns the matching property.
        /// </summary>
        [System.NonSerialized]
        WorldCanvas_CharacterCreate _canvasCharacterCreate = null;
        [System.NonSerialized]
        WorldCanvas_Lobby _canvasLobby = null;
        [System.NonSerialized]
        WorldCanvas_CutScene _canvasCutScene = null;

        public WorldCanvas_CharacterCreate CanvasCharacterCreate { set { _canvasCharacterCreate = value; } get { return _canvasCharacterCreate; } }
        public WorldCanvas_Lobby CanvasLobby { set { _canvasLobby = value; } get { return _canvasLobby; } }
        public WorldCanvas_CutScene CanvasCutScene { set { _canvasCutScene = value; } get { return _canvasCutScene; } }

        //---------------------------------------------------------------------------------------
        public override void Initialize()
        {
        }

        //---------------------------------------------------------------------------------------
        public override void Terminate()
        {
        }
    }
}
