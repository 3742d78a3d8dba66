/*
 * Limits UI raycasts on an Image to its opaque pixels. The canvas raycast filter calls
 * IsRaycastLocationValid, which maps the screen point into the sprite's texture and accepts the
 * hit only where alpha is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
{
    private Image _image;
    private Sprite _sprite;
	
	void Start()
    {
        _image = GetComponent<Image>();
    }
 
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Sprite is re-read on every call, so sprite swaps on the Image are followed.
        _sprite = _image.sprite;
        RectTransform rt = (RectTransform)transform;
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, sp,eventCamera, out pos);
        // The local point is pivot-relative; adding pivot times size moves the origin to the
        // rect's bottom-left corner.
        Vector2 pivotedPos = new Vector2(pos.x + rt.pivot.x * rt.rect.width, pos.y + rt.pivot.y * rt.rect.height);
 
        Rect textureRect = _sprite.textureRect;
        Rect rect = rt.rect;
        int x = 0;
        int y = 0;
        switch (_image.type)
        {
            // Borders map one to one and the middle is scaled. Example: 10 px side borders, rect
            // width 200, texture width 64 gives x 5 → 5, x 195 → 59, and x 100 → 10 + 90/180*44 =
            // 32.
            case Image.Type.Sliced:
                Vector4 border = _sprite.border;
                if (pivotedPos.x < border.x)
                    x = Mathf.FloorToInt(textureRect.x + pivotedPos.x);
                else if (pivotedPos.x > rect.width - border.z)
                    x = Mathf.FloorToInt(textureRect.x + textureRect.width - (rect.width - pivotedPos.x));
                else
                    x = Mathf.FloorToInt(textureRect.x + border.x + (pivotedPos.x - border.x) / (rect.width - border.x - border.z) * (textureRect.width - border.x - border.z));
 
                if (pivotedPos.y < border.y)
                    y = Mathf.FloorToInt(textureRect.y + pivotedPos.y);
                else if (pivotedPos.y > rect.height - border.w)
                    y = Mathf.FloorToInt(textureRect.y + (textureRect.height - (rect.height - pivotedPos.y)));
                else
                    y = Mathf.FloorToInt(textureRect.y + border.y + (pivotedPos.y - border.y) / (rect.height - border.y - border.w) * (textureRect.height - border.y - border.w));
                break;
            // Covers every non-sliced type. Example: a 200 by 100 rect over a 64 by 32 texture
            // rect at the origin maps the point (100, 50) to pixel (32, 16).
            default: 
                // Simple
                x = Mathf.FloorToInt(textureRect.x + textureRect.width * pivotedPos.x / rect.width);
                y = Mathf.FloorToInt(textureRect.y + textureRect.height * pivotedPos.y / rect.height);
                break;
        }
 
        // GetPixel throws on an unreadable texture; the component then logs, destroys itself and
        // rejects this hit.
        try
        {
            return _sprite.texture.GetPixel(x, y).a > 0;
        }
        catch (UnityException e)
        {
            Debug.Log(_sprite.name);
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
            Destroy(this);
            return false;
        }
    }
}
