/*
 * A pin in the first dress-crafting puzzle that exposes its serialized partner pin and sends its
 * clicks to the controller's PinClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressCraftingMG1Pin : MonoBehaviour
{
    [SerializeField]
    private DressCraftingMG1Pin pinToConnect;

    public DressCraftingMG1Pin PinToConnect
    {
        get { return pinToConnect; }
    }

    public void ButtonHandler()
    {
        DressCraftingMGController.Instance.PinClick(this);        
    }
}
