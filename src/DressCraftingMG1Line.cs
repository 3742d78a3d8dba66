/*
 * Draws a UI line from this object's position to a target point by stretching and rotating its own
 * RectTransform and the glow's RectTransform to match. It stores the two pins it links. Clicking
 * the line passes it to the controller's RemoveLine, and SetInteractable switches click handling
 * on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressCraftingMG1Line : MonoBehaviour
{
    [SerializeField]
    private GameObject glow;

    private DressCraftingMG1Pin fromPin;
    private DressCraftingMG1Pin toPin;

    public DressCraftingMG1Pin FromPin
    {
        get { return fromPin; }
        set { fromPin = value; }
    }

    public DressCraftingMG1Pin ToPin
    {
        get { return toPin; }
        set { toPin = value; }
    }

    public void CalculateLinePosition(Vector3 pos)
    {
        float length = Vector3.Distance(transform.position, pos);

        // Angle in degrees measured from the x-axis toward pos. For example, a target straight
        // above gives Atan2(1, 0) = 90°, so the bar points up after the z rotation.
        float angle = Mathf.Atan2(pos.y - transform.position.y, pos.x - transform.position.x) * 180 / Mathf.PI;

        SetSize(GetComponent<RectTransform>(), new Vector2(length, GetComponent<RectTransform>().rect.size.y));
        GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, angle);

        SetSize(glow.GetComponent<RectTransform>(), new Vector2(length, glow.GetComponent<RectTransform>().rect.size.y));
        glow.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, angle);
    }
    
    /// <summary>
    /// Resizes the rect about its pivot by moving offsetMin and offsetMax. With pivot x = 0 and a
    /// width change from 100 to 150, offsetMin.x stays the same and offsetMax.x gains 50, so the
    /// left end stays fixed.
    /// </summary>
    private void SetSize(RectTransform trans, Vector2 newSize)
    {
        Vector2 oldSize = trans.rect.size;

        Vector2 deltaSize = newSize - oldSize;

        trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
        trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
    }

    public void ButtonHandler()
    {
        DressCraftingMGController.Instance.RemoveLine(this);
    }

    public void SetInteractable(bool flag)
    {
        GetComponent<Image>().raycastTarget = flag;
        GetComponent<Button>().interactable = flag;
    }
}
