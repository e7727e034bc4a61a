using UnityEngine;
/**
  * Moves a textures UV coordinates in X and Y which creates a scrolling effect that can be
  * used for water or lava. If you set your scale to large values for x and y then you can
  * create a flowing water effect like you through in the free asset Water4Advanced.
*/
public class ScrollingUVs_Layers : MonoBehaviour {
	// scrolling speed of the shader in U and V directions
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	// name of the shader texture property to animate
	public string textureName = "_MainTex";
	
	/// <summary>
	/// The offset builds up across frames; wrapping it stops float precision from drifting.
	/// </summary>
	Vector2 uvOffset = Vector2.zero;

	/** If this renderer has a material then animate the UV coordinates */
	void LateUpdate() {
		if ( renderer.enabled ) {
			uvOffset += ( uvAnimationRate * Time.deltaTime );			
			// keep the offset wrapped into the 0..1 range
			uvOffset.x = uvOffset.x % 1f;
			// C# % keeps the sign, so a negative rate leaves the offset in -1..0, which tiles the
			// same way.
			uvOffset.y = uvOffset.y % 1f;
			// sharedMaterial is changed, so every renderer using this material scrolls together.
			renderer.sharedMaterial.SetTextureOffset( textureName, uvOffset );
		}
	}	
}
