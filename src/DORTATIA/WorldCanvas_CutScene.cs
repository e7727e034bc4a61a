/*
 * Registers the canvas with WorldManager in Awake and, in Start, looks up the cut-scene book node
 * by its child name. When the canvas is destroyed, it destroys that node's object as well.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	 월드 컷씬 UI Canvas
	 */
	public class WorldCanvas_CutScene : WorldCanvas
	{
		[SerializeField]
		private WorldNode_CutSceneBook _nodeCutSceneBook;
		public WorldNode_CutSceneBook NodeCutSceneBook { get { return this._nodeCutSceneBook; } }

		protected override void Awake()
		{
			base.Awake();

			MonoSingleton< WorldManager, DontDestroyable >.inst.CanvasCutScene = FindObjectOfType( typeof(WorldCanvas_CutScene) ) as WorldCanvas_CutScene;
		}

		private void Start()
		{
			Transform trCanvas = this.transform;

			// Overwrites any serialized reference with the child found by name.
			this._nodeCutSceneBook = trCanvas.Find<WorldNode_CutSceneBook>("World_Node_CutSceneBook");
		}

		private void OnDestroy()
		{
			Destroy(this._nodeCutSceneBook.gameObject);
			this._nodeCutSceneBook = null;
		}
	} // class WorldCanvas_CutScene.
}
