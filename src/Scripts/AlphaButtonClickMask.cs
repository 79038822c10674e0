/*
 * Lets raycasts hit this Image only where the sprite texture's alpha is above 0.1, so clicks on
 * transparent pixels pass through. Start caches the Image and tries GetPixels32 to check that the
 * texture can be read, logging an error if not. IsRaycastLocationValid maps the screen point into
 * the rect, then into the sprite's texture rect, and samples alpha there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{

    protected Image _image;

    // Use this for initialization
    public void Start()
    {
        _image = GetComponent<Image>();

        Texture2D tex = _image.sprite.texture;

        bool failed = false;

        if (tex != null)
        {
            try
            {
                tex.GetPixels32();
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
                failed = true;
            }
        }
        else
        {
            failed = true;
        }

        if (failed)
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 lp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out lp);

        // Normalises the local point to 0..1 across the rect; e.g. rect x -50, width 100 and local
        // x 0 give 0.5.
        Vector2 selfRelativePosition = new Vector2((lp.x - _image.rectTransform.rect.x) / _image.rectTransform.rect.width,
            (lp.y - _image.rectTransform.rect.y) / _image.rectTransform.rect.height);

        // Moves into the sprite's pixel rect inside the atlas, then divides by texture size to get
        // the UV that GetPixelBilinear expects.
        Vector2 uvPosition = new Vector2(_image.sprite.rect.x + selfRelativePosition.x * _image.sprite.rect.width,
             _image.sprite.rect.y + selfRelativePosition.y * _image.sprite.rect.height);
        uvPosition.x /= _image.sprite.texture.width;
        uvPosition.y /= _image.sprite.texture.height;

        return _image.sprite.texture.GetPixelBilinear(uvPosition.x, uvPosition.y).a > 0.1f;
    }
}
