using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implementing ICanvasRaycastFilter makes UI raycasts ask IsRaycastLocationValid first; returning
/// false lets the click fall through to whatever lies beneath.
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter {

	protected Image _image;                 // image used to check for clicks

	/// <summary>
	/// Unity script initialization
	/// </summary>
	public void Start () {

		// Get image
		this._image = GetComponent<Image>();
	
		// Check for an Image
		Texture2D imageTexture = this._image.sprite.texture;
		bool moveToImport = false;
		if(imageTexture != null) {
			// Check for readable texture
			try {
				// Used only as a probe: GetPixels32 throws UnityException when the texture is not
				// readable, and the result is discarded.
				imageTexture.GetPixels32();
			} catch(UnityException exception) {
				// Error
				Debug.LogError(exception.Message);
				moveToImport = true;
			}
		} else {
			moveToImport = true;
		}
			
		// Output debug information
		if(moveToImport) {
			Debug.LogError("This script need an Image with a readbale Texture2D to work.");
		}
	}

	/// <summary>
	/// Test if click is valid
	/// </summary>
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {

		// Convert mouse position to Image coordinate
		Vector2 localPoint;
	
		RectTransformUtility.ScreenPointToLocalPointInRectangle (this._image.rectTransform, sp, eventCamera, out localPoint);
		
		// Normalize coordinate
		var normalized = new Vector2( 1 + localPoint.x / this._image.rectTransform.rect.width, 1 + localPoint.y / this._image.rectTransform.rect.height); 

		// Get final texture values
		var realSize = new Vector2(this._image.sprite.rect.x + normalized.x * this._image.sprite.rect.width, this._image.sprite.rect.y + normalized.y * this._image.sprite.rect.height);
		// Dividing by the full texture size gives the 0..1 UV that GetPixelBilinear expects; the
		// sprite rect offset handles atlas packing. E.g. pixel 128 in a 512-wide texture gives
		// 0.25.
		realSize.x = realSize.x / this._image.sprite.texture.width;
		realSize.y = realSize.y / this._image.sprite.texture.height;

		// Check the pixel's alpha
		var returnvalue = this._image.sprite.texture.GetPixelBilinear(realSize.x, realSize.y).a > 0.1f;
		// Pixels with alpha of 0.1 or less count as transparent and do not take the click.
		return returnvalue;
	}

}
