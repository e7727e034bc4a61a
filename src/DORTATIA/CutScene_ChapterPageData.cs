/*
 * Holds one chapter's page textures, set in the inspector. Pages are read by zero-based index, and
 * an out-of-range index throws. UnloadPageTexture frees every texture through
 * Resources.UnloadAsset.
 */
using UnityEngine;

namespace DORTATIA
{
	public class CutScene_ChapterPageData : WorldControl 
	{
		#region Variables		
		[SerializeField] private Texture2D[] tCutSceneTexture = null;
		#endregion

		#region Property
		public int PageCount
		{
			get { return tCutSceneTexture.Length; }
		}
		#endregion

		#region Public functions
		public Texture2D GetPageTexture( int page_ )
		{
			return tCutSceneTexture[ page_ ];
		}

		public void UnloadPageTexture()
		{
			for( int i = 0; i < tCutSceneTexture.Length; ++i )
			{
				Resources.UnloadAsset( tCutSceneTexture[ i ] );
			}
		}
		#endregion
	}
}
